using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Dynamic;
using Microsoft.LightSwitch.Designers.ScreenTemplates;
using Microsoft.LightSwitch.DesignTime;
using Microsoft.LightSwitch.Designers.ScreenTemplates.Model;
using Microsoft.LightSwitch.Model;
using Microsoft.LightSwitch.Model.Storage;
using System.Resources;
using EJ.DataVisualization.Resources;

namespace EJ.DataVisualization.ScreenTemplates
{
    /// <summary>
    /// Screen template factory that offers the combination chart template for MobileWeb screens.
    /// </summary>
    [Export(typeof(IScreenTemplateFactory))]
    [Template(ChartCombinationTemplate.TemplateId, ScreenEditMode.ViewDataOnly)]
    [TargetPlatform("MobileWeb")]
    class ChartCombinationTemplateFactory : IScreenTemplateFactory
    {
        IScreenTemplate IScreenTemplateFactory.CreateScreenTemplate()
        {
            return new ChartCombinationTemplate();
        }
    }

    /// <summary>
    /// ChartCombinationTemplate builds a screen that shows a collection in a combination chart.
    /// </summary>
    class ChartCombinationTemplate : IScreenTemplate, IScreenTemplateMetadata
    {
        internal const string TemplateId = "EJ.DataVisualization:ChartCombinationTemplate";
        /// <summary>
        /// Implementation of IScreenTemplate.Generate that adds the combination chart content item and its screen code.
        /// </summary>
        /// <param name="host">An IScreenTemplateHost object that represents the temporary data structures that are available for the screen template to modify.  When the IScreenTemplate.Generate method completes execution, the LightSwitch generates new screen and code files based on the changes made to these data structures by the screen template.</param>
        public void Generate(IScreenTemplateHost host)
        {
            string key = string.Empty;
            // Without a primary data source nothing is generated.
            if (host.PrimaryDataSourceProperty != null)
            {
                // The cast assumes a collection root, which RootDataSource restricts it to.
                ScreenCollectionProperty globalProperty = (ScreenCollectionProperty)host.PrimaryDataSourceProperty;
                var entityType = host.FindGlobalModelItem<ISequenceType>(globalProperty.PropertyType).ElementType;
                var tabGroupName = entityType.Name + "List";
                ContentItem tabGroup = host.AddContentItem(host.ScreenTabPagesContentItem, tabGroupName, ContentItemKind.Group);
                var childItem = host.AddContentItem(tabGroup, entityType.Name, host.PrimaryDataSourceProperty);
                childItem.View = "EJ.DataVisualization:CollectionCustomControl";
                // The Control value must match a key that GetCodeTemplate recognizes for the edit
                // link to regenerate the script.
                host.SetControlPropertyValue(childItem, "EJ.DataVisualization:CollectionCustomControl", "Control", "ejChartCombination");
                host.ExpandContentItem(childItem);
                // add screen code
                string codeTemplate = EJVisualizationResource.ejChartCombination;
                // The template's {0} and {1} receive the screen name and the item name.
                host.AddScreenCodeBehind(string.Format(codeTemplate, host.ScreenName, childItem.Name));
                // The key uses the entity type name, while the edit link uses the content item
                // name. The two line up only when the item kept the entity name.
                key = host.ScreenName + entityType.Name;
                if (Editors.RenderedList.items.ContainsKey(key))
                {
                    Editors.RenderedList.items[key] = "ejChartCombination";
                }
                else
                {
                    Editors.RenderedList.items.Add(key, "ejChartCombination");
                }
            }
        }
        public string Description
        {
            get { return "ChartCombinationTemplate description"; }
        }
        public string DisplayName
        {
            get { return "ChartCombinationTemplate"; }
        }
        public Uri PreviewImage
        {
            get { return new Uri("/EJ.DataVisualization.Design;component/Resources/ScreenTemplateImages/ChartCombinationTemplateLarge.png", UriKind.Relative); }
        }
        public RootDataSourceType RootDataSource
        {
            get { return RootDataSourceType.GlobalOrLocalCollectionProperty; }
        }
        public string ScreenNameFormat
        {
            get { return "{0}ChartCombinationTemplate"; }
        }
        public Uri SmallIcon
        {
            get { return new Uri("/EJ.DataVisualization.Design;component/Resources/ScreenTemplateImages/ChartCombinationTemplateSmall.png", UriKind.Relative); }
        }
        public bool SupportsChildCollections
        {
            get { return true; }
        }
        public string TemplateName
        {
            get { return TemplateId; }
        }
    }
}
