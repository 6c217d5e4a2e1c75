/*
 * Builds a mobile-web LightSwitch screen that renders a collection through the ejChart custom
 * control, and describes that template to the designer. A MEF-exported factory supplies a new
 * ChartTemplate. Generate then nests the primary collection in a details group and selects ejChart
 * on the collection custom control. It adds code-behind from a resource string and records ejChart
 * in the shared RenderedList table. The other properties return constants.
 */
namespace EJ.DataVisualization.ScreenTemplates
{
    using System;
    using System.ComponentModel.Composition;
    using Microsoft.LightSwitch.Designers.ScreenTemplates.Model;
    using Microsoft.LightSwitch.DesignTime;
    using Microsoft.LightSwitch.Model.Storage;
    
    /// <summary>
    /// The attribute and TemplateName both read TemplateId, so they always report the same id.
    /// </summary>
    [Template(ChartTemplate.TemplateId, ScreenEditMode.SingleRecord)]
    [TargetPlatform("MobileWeb")]
    [Export(typeof(IScreenTemplateFactory))]
    internal class ChartTemplateFactory : IScreenTemplateFactory
    {
        IScreenTemplate IScreenTemplateFactory.CreateScreenTemplate()
        {
            return new ChartTemplate();
        }
    }

    internal class ChartTemplate : IScreenTemplate, IScreenTemplateMetadata
    {
        internal const string TemplateId = "EJ.DataVisualization:ChartTemplate";

        /// <summary>
        /// All work is skipped when the screen has no primary data source.
        /// </summary>
        public void Generate(IScreenTemplateHost host)
        {
            string key = string.Empty;
            if (host.PrimaryDataSourceProperty != null)
            {
                // Throws InvalidCastException if the primary source is not a collection property;
                // RootDataSource requests a collection root.
                ScreenCollectionProperty enumerableProperty = (ScreenCollectionProperty)host.PrimaryDataSourceProperty;

                // The entity is the element type of the collection's sequence type; its name is
                // reused for the group, the item and the key.
                var entity = host.FindGlobalModelItem<Microsoft.LightSwitch.Model.ISequenceType>(enumerableProperty.PropertyType).ElementType;
                string listName = entity.Name + "List";
                var mainList = host.AddContentItem(host.ScreenTabPagesContentItem, listName, Microsoft.LightSwitch.Model.ContentItemKind.Details);
                var listItem = host.AddContentItem(mainList, entity.Name, host.PrimaryDataSourceProperty);
                listItem.View = "EJ.DataVisualization:CollectionCustomControl";
                host.SetControlPropertyValue(listItem, "EJ.DataVisualization:CollectionCustomControl", "Control", "ejChart");
                host.ExpandContentItem(listItem);
                string chartCode = EJ.DataVisualization.Resources.EJVisualizationResource.ejChart;

                // The formatted code gets the screen name at {0} and the list item's name at {1}.
                host.AddScreenCodeBehind(string.Format(chartCode, host.ScreenName, listItem.Name));
                // The key is plain concatenation, e.g. "ProductsChart" plus "Product" gives
                // "ProductsChartProduct".
                key = host.ScreenName + entity.Name;
                // Assigning to an existing key instead of adding it keeps one entry per key when a
                // screen is generated again.
                if (EJ.DataVisualization.Editors.RenderedList.items.ContainsKey(key))
                    EJ.DataVisualization.Editors.RenderedList.items[key] = "ejChart";
                else
                    EJ.DataVisualization.Editors.RenderedList.items.Add(key, "ejChart");
            }
        }

        public string Description 
        {
            get
            { 
                return "ChartTemplate description";
            }
        }

        public string DisplayName 
        { 
            get
            { 
                return "ChartTemplate";
            }
        }

        public Uri PreviewImage 
        {
            get
            { 
                return new Uri("/EJ.DataVisualization.Design;component/Resources/ScreenTemplateImages/ChartTemplateLarge.png", UriKind.Relative);
            }
        }

        public RootDataSourceType RootDataSource 
        {
            get
            { 
                return RootDataSourceType.Collection;
            }
        }

        public string ScreenNameFormat 
        {
            get
            { 
                return "{0}ChartTemplate";
            }
        }

        public Uri SmallIcon 
        {
            get
            { 
                return new Uri("/EJ.DataVisualization.Design;component/Resources/ScreenTemplateImages/ChartTemplateSmall.png", UriKind.Relative); 
            }
        }

        public bool SupportsChildCollections 
        {
            get
            { 
                return true;
            }
        }

        public string TemplateName
        {
            get
            { 
                return ChartTemplate.TemplateId;
            }
        }
    }
}
