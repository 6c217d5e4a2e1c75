using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EJ.Web.Editors;
using EJ.Web.Resources;
using Example;
using LightSwitch.StandIn;
using Microsoft.LightSwitch.Designers.PropertyPages.ViewModel;
using Microsoft.LightSwitch.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EJ.Design.Tests
{
    public class EJWebTests
    {
        /// <summary>
        /// codeResource is the resource key whose text goes into the code-behind. widget is the
        /// Control value. They differ for variants: GridPagingTemplate writes ejGridPaging code but
        /// renders ejGrid.
        /// </summary>
        [Theory]
        [InlineData("EJ.Web:GridTemplate", "CustomerList", ContentItemKind.Collection, "ejGrid", "ejGrid")]
        [InlineData("EJ.Web:GridPagingTemplate", "CustomerList", ContentItemKind.Collection, "ejGridPaging", "ejGrid")]
        [InlineData("EJ.Web:GridSortingTemplate", "CustomerList", ContentItemKind.Collection, "ejGridSorting", "ejGrid")]
        [InlineData("EJ.Web:GridGroupingTemplate", "CustomerList", ContentItemKind.Collection, "ejGridGrouping", "ejGrid")]
        [InlineData("EJ.Web:GridEditingTemplate", "CustomerList", ContentItemKind.Group, "ejGridEditing", "ejGrid")]
        [InlineData("EJ.Web:GridFilteringTemplate", "CustomerList", ContentItemKind.Group, "ejGridFiltering", "ejGrid")]
        [InlineData("EJ.Web:GridExportingTemplate", "CustomerList", ContentItemKind.Group, "ejGridExporting", "ejGrid")]
        [InlineData("EJ.Web:ReportViewerTemplate", "CustomerReport", ContentItemKind.HtmlContent, "ejReportViewer", "ejReportViewer")]
        [InlineData("EJ.Web:ScheduleTemplate", "CustomerList", ContentItemKind.Collection, "ejSchedule", "ejSchedule")]
        [InlineData("EJ.Web:ScheduleMultipleResourceTemplate", "CustomerList", ContentItemKind.Collection, "ejScheduleMultipleResource", "ejSchedule")]
        public void TemplateGeneratesItsScreen(string templateId, string groupName, ContentItemKind groupKind, string codeResource, string widget)
        {
            var template = TemplateCatalog.Load("EJ.Web.Design")[templateId].Value.CreateScreenTemplate();
            var host = new ScreenTemplateHost(template, "Customers", "Customer");

            template.Generate(host);

            var group = Assert.Single(host.ScreenTabPagesContentItem.ChildItems);
            Assert.Equal(groupName, group.Name);
            Assert.Equal(groupKind, group.Kind);
            var widgetItem = group;
            // The report viewer's HtmlContent group is itself the widget item. It has no bound
            // child and shows through the screen custom control view.
            if (groupKind == ContentItemKind.HtmlContent)
            {
                Assert.Equal("EJ.Web:ScreenCustomControl", group.View);
            }
            else
            {
                // Every other template puts one "Customer" item under the group, bound to the
                // primary collection.
                widgetItem = Assert.Single(group.ChildItems);
                Assert.Equal("Customer", widgetItem.Name);
                Assert.Same(host.PrimaryDataSourceProperty, widgetItem.DataSource);
                Assert.Equal("EJ.Web:CollectionCustomControl", widgetItem.View);
                Assert.Equal(widget, host.ControlPropertyValues[Tuple.Create(widgetItem, "EJ.Web:CollectionCustomControl", "Control")]);
            }
            // The code-behind is formatted with the screen name and the widget item's name:
            // "Customer" for collection items, "CustomerReport" for the report viewer group.
            Assert.Equal(new[] { string.Format(EJControlResource.ResourceManager.GetString(codeResource), host.ScreenName, widgetItem.Name) }, host.CodeBehind);
            // The key uses "Customer" even for the report viewer, whose item is named
            // "CustomerReport".
            Assert.Equal(widget, RenderedList.items[host.ScreenName + "Customer"]);
        }

        [Fact]
        public void WithoutDataSourceOnlyTheReportViewerAddsItsControl()
        {
            var templates = TemplateCatalog.Load("EJ.Web.Design");
            var reportViewer = templates["EJ.Web:ReportViewerTemplate"].Value.CreateScreenTemplate();
            // Both hosts are built without a collection or entity, so neither has a primary data
            // source.
            var reportHost = new ScreenTemplateHost(reportViewer, null, null);
            var grid = templates["EJ.Web:GridTemplate"].Value.CreateScreenTemplate();
            var gridHost = new ScreenTemplateHost(grid, null, null);

            reportViewer.Generate(reportHost);
            grid.Generate(gridHost);

            // The report viewer still adds one item, named "ReportViewerControlReport" when there
            // is no collection.
            Assert.Equal("ReportViewerControlReport", Assert.Single(reportHost.ScreenTabPagesContentItem.ChildItems).Name);
            // "ReportViewerTemplate" is the screen name that this template's ScreenNameFormat
            // gives for an empty collection name.
            Assert.Equal(new[] { string.Format(EJControlResource.ejReportViewer, "ReportViewerTemplate", "ReportViewerControlReport") }, reportHost.CodeBehind);
            // The grid template adds nothing without a data source.
            Assert.Empty(gridHost.ScreenTabPagesContentItem.ChildItems);
            Assert.Empty(gridHost.CodeBehind);
        }

        /// <summary>
        /// One test case for each resource key starting with "ej".
        /// </summary>
        public static IEnumerable<object[]> WidgetNames()
        {
            return EJControlResource.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true)
                .Cast<DictionaryEntry>().Select(e => (string)e.Key).Where(k => k.StartsWith("ej")).Select(k => new object[] { k });
        }

        [Theory]
        [MemberData(nameof(WidgetNames))]
        public void WidgetStringIsABlockBetweenMarkerAndBookMark(string name)
        {
            string block = Block(name);

            Assert.StartsWith(string.Format(EJControlResource.RenderFormat, "Screen", "Item"), block);
            // EJ.Web blocks end with the bookmark itself, with no ";" after it.
            Assert.EndsWith(EJControlResource.BookMark, block);
        }

        /// <summary>
        /// Clicks the render-code link as EJWebControl does.
        /// </summary>
        static string Render(IBindablePropertyEntry controlEntry, string fileText)
        {
            // "Screen" and "Item" make the RenderedList key "ScreenItem", which the tests below
            // seed.
            return CodeFile.AfterClick(fileText, path => Content.WriteContent(CodeSnippet.GetCodeBlock(controlEntry, "Screen", "Item", path), path));
        }

        static PropertyEntry Control(string widget)
        {
            // The value is the widget chosen in the Control property row.
            return new PropertyEntry("EJ.Web:CollectionCustomControl/ControlProperty:Control", widget);
        }

        static string Block(string widget)
        {
            // Formatted with the same names Render passes, so the expected text matches what the
            // link writes.
            return string.Format(EJControlResource.ResourceManager.GetString(widget), "Screen", "Item");
        }

        [Fact]
        public void RenderLinkAppendsTheChosenWidgetWhenNoBlockIsThere()
        {
            // With no block in the file, the chosen widget's block is appended with
            // Environment.NewLine.
            Assert.Equal("// user code\n" + Block("ejSlider") + Environment.NewLine, Render(Control("ejSlider"), "// user code\n"));
        }

        [Fact]
        public void RenderLinkWritesTheReportViewerWhenThereIsNoControlRow()
        {
            // With no control row (a null entry) and an empty file, the link writes the report
            // viewer block.
            Assert.Equal(Block("ejReportViewer") + Environment.NewLine, Render(null, ""));
        }

        [Fact]
        public void RenderLinkLeavesTheFileAloneForTheSameWidgetOrOneWithNoTemplate()
        {
            // Pretends ejGrid was already rendered for ScreenItem.
            RenderedList.items["ScreenItem"] = "ejGrid";
            string file = "a();\n" + Block("ejGrid") + "\nmine();\n";

            Assert.Equal(file, Render(Control("ejGrid"), file));
            // An unknown widget has no resource string and leaves the file unchanged.
            Assert.Equal("a();\n", Render(Control("ejNoSuchWidget"), "a();\n"));
        }

        [Fact]
        public void RenderLinkReplacesTheBlockOfAnotherWidgetAndKeepsTheCodeAfterTheBookMark()
        {
            // ejGrid is recorded as the widget currently in the file.
            RenderedList.items["ScreenItem"] = "ejGrid";

            string file = Render(Control("ejRating"), "a();\n" + Block("ejGrid") + "\nmine();\n");

            // The ejRating block takes the ejGrid block's place after the leading text.
            Assert.StartsWith("a();\n" + Block("ejRating"), file);
            // The code after the bookmark is kept, and no ejGrid text remains.
            Assert.EndsWith(EJControlResource.BookMark + "\nmine();\n", file);
            Assert.DoesNotContain("ejGrid", file);
        }
    }
}
