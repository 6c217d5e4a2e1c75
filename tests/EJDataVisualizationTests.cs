using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EJ.DataVisualization.Editors;
using EJ.DataVisualization.Resources;
using Example;
using LightSwitch.StandIn;
using Microsoft.LightSwitch.Designers.PropertyPages.ViewModel;
using Microsoft.LightSwitch.Model;
using Xunit;

namespace EJ.Design.Tests
{
    public class EJDataVisualizationTests
    {
        [Theory]
        [InlineData("EJ.DataVisualization:BulletGraphTemplate", ContentItemKind.Group, "ejBulletGraph")]
        [InlineData("EJ.DataVisualization:Chart3DTemplate", ContentItemKind.Group, "ejChart3D")]
        [InlineData("EJ.DataVisualization:ChartCombinationTemplate", ContentItemKind.Group, "ejChartCombination")]
        [InlineData("EJ.DataVisualization:ChartLiveTemplate", ContentItemKind.Details, "ejChartLive")]
        [InlineData("EJ.DataVisualization:ChartMultipleAxesTemplate", ContentItemKind.Details, "ejChartMultipleAxes")]
        [InlineData("EJ.DataVisualization:ChartTemplate", ContentItemKind.Details, "ejChart")]
        [InlineData("EJ.DataVisualization:MapTemplate", ContentItemKind.List, "ejMap")]
        [InlineData("EJ.DataVisualization:RangeNavigatorNumericTemplate", ContentItemKind.Details, "ejRangeNavigatorNumeric")]
        [InlineData("EJ.DataVisualization:RangeNavigatorTemplate", ContentItemKind.Details, "ejRangeNavigator")]
        [InlineData("EJ.DataVisualization:TreeMapTemplate", ContentItemKind.Details, "ejTreeMap")]
        public void TemplateGeneratesItsScreen(string templateId, ContentItemKind groupKind, string widget)
        {
            var template = TemplateCatalog.Load("EJ.DataVisualization.Design")[templateId].Value.CreateScreenTemplate();
            // The host builds an entity type "Customer", a sequence type "CustomerCollection" and
            // a primary collection property "Customers".
            var host = new ScreenTemplateHost(template, "Customers", "Customer");

            template.Generate(host);

            // The tabs root gets exactly one group, and the group one item.
            var group = Assert.Single(host.ScreenTabPagesContentItem.ChildItems);
            Assert.Equal("CustomerList", group.Name);
            Assert.Equal(groupKind, group.Kind);
            var item = Assert.Single(group.ChildItems);
            Assert.Equal("Customer", item.Name);
            // The item must be bound to the host's own property instance, not to an equal copy.
            Assert.Same(host.PrimaryDataSourceProperty, item.DataSource);
            Assert.Equal("EJ.DataVisualization:CollectionCustomControl", item.View);
            // The key is the item, the control id and "Control". The value is the widget name that
            // the item renders.
            Assert.Equal(widget, host.ControlPropertyValues[Tuple.Create(item, "EJ.DataVisualization:CollectionCustomControl", "Control")]);
            // Exactly one code-behind entry: the widget's resource string with the screen name as
            // {0} and "Customer" as {1}.
            Assert.Equal(new[] { string.Format(EJVisualizationResource.ResourceManager.GetString(widget), host.ScreenName, "Customer") }, host.CodeBehind);
            // Generate records the widget under screen name plus item name, the key the
            // render-code link later compares against.
            Assert.Equal(widget, RenderedList.items[host.ScreenName + "Customer"]);
        }

        [Fact]
        public void WithoutDataSourceATemplateAddsNothing()
        {
            var template = TemplateCatalog.Load("EJ.DataVisualization.Design")["EJ.DataVisualization:ChartTemplate"].Value.CreateScreenTemplate();
            // With no collection the host has no primary data source, and the screen name is the
            // format filled with an empty string.
            var host = new ScreenTemplateHost(template, null, null);

            template.Generate(host);

            // The "Tabs" root still exists but gets no children.
            Assert.Empty(host.ScreenTabPagesContentItem.ChildItems);
            Assert.Empty(host.CodeBehind);
        }

        /// <summary>
        /// One test case for each resource key starting with "ej". Each key is a widget block, so a
        /// new widget string is covered without editing the tests.
        /// </summary>
        public static IEnumerable<object[]> WidgetNames()
        {
            return EJVisualizationResource.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true)
                .Cast<DictionaryEntry>().Select(e => (string)e.Key).Where(k => k.StartsWith("ej")).Select(k => new object[] { k });
        }

        [Theory]
        [MemberData(nameof(WidgetNames))]
        public void WidgetStringIsABlockBetweenMarkerAndBookMark(string name)
        {
            string block = Block(name);

            // The block must open with the render marker built from the same screen and item
            // names.
            Assert.StartsWith(string.Format(EJVisualizationResource.RenderFormat, "Screen", "Item"), block);
            // In this assembly the bookmark stands on its own last line followed by ";", unlike
            // the EJ.Web blocks.
            Assert.EndsWith("\n" + EJVisualizationResource.BookMark + ";", block);
        }

        /// <summary>
        /// Clicks the render-code link as EJDataVisualizationControl does.
        /// </summary>
        static string Render(IBindablePropertyEntry controlEntry, string fileText)
        {
            // "Screen" and "Item" make the RenderedList key "ScreenItem", which the tests below
            // seed before rendering.
            return CodeFile.AfterClick(fileText, path => Content.WriteContent(CodeSnippet.GetCodeBlock(controlEntry, "Screen", "Item", path), path));
        }

        static PropertyEntry Control(string widget)
        {
            // The property name is the control id, then "/ControlProperty:Control". The value is
            // the chosen widget.
            return new PropertyEntry("EJ.DataVisualization:CollectionCustomControl/ControlProperty:Control", widget);
        }

        static string Block(string widget)
        {
            // Formatted with the same names Render passes, so the expected text matches what the
            // link writes.
            return string.Format(EJVisualizationResource.ResourceManager.GetString(widget), "Screen", "Item");
        }

        [Fact]
        public void RenderLinkAppendsTheChosenWidgetWhenNoBlockIsThere()
        {
            // The new block is appended after the existing text and ends with Environment.NewLine,
            // while the test text uses "\n".
            Assert.Equal("a();\n" + Block("ejMap") + Environment.NewLine, Render(Control("ejMap"), "a();\n"));
        }

        [Fact]
        public void RenderLinkLeavesTheFileAloneForTheSameWidgetOrOneWithNoTemplate()
        {
            // Pretends ejChart was already rendered for ScreenItem.
            RenderedList.items["ScreenItem"] = "ejChart";
            string file = "a();\n" + Block("ejChart") + "\nmine();\n";

            Assert.Equal(file, Render(Control("ejChart"), file));
            // A widget with no resource string writes nothing.
            Assert.Equal("a();\n", Render(Control("ejNoSuchWidget"), "a();\n"));
        }

        [Theory]
        [InlineData("ejChart3D")]
        [InlineData("ejChartCombination")]
        [InlineData("ejChartLive")]
        [InlineData("ejChartMultipleAxes")]
        [InlineData("ejRangeNavigatorNumeric")]
        public void RenderLinkReplacesTheBlockOfAnotherWidgetAndKeepsTheCodeAfterTheBookMark(string widget)
        {
            // ejTreeMap is recorded as the widget currently in the file.
            RenderedList.items["ScreenItem"] = "ejTreeMap";

            string file = Render(Control(widget), "a();\n" + Block("ejTreeMap") + "\nmine();\n");

            // The old block is replaced in place, and the text before it stays first.
            Assert.StartsWith("a();\n" + Block(widget), file);
            // Code after the bookmark survives the replacement, and the old widget's name is gone.
            Assert.EndsWith(EJVisualizationResource.BookMark + ";\nmine();\n", file);
            Assert.DoesNotContain("ejTreeMap", file);
        }
    }
}
