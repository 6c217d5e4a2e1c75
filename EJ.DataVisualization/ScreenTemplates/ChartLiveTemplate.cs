/*
 * Builds a mobile-web LightSwitch screen that shows a collection through the ejChartLive custom
 * control, and gives the designer fixed metadata for it. The exported factory hands out a new
 * template; Generate adds a details group, places the primary collection inside it with the
 * control set to ejChartLive, appends formatted code-behind from a resource, and records the
 * control in the shared RenderedList table.
 */
namespace EJ.DataVisualization.ScreenTemplates
{
    using System;
    using System.ComponentModel.Composition;
    using Microsoft.LightSwitch.Designers.ScreenTemplates.Model;
    using Microsoft.LightSwitch.DesignTime;
    using Microsoft.LightSwitch.Model.Storage;
    
    /// <summary>
    /// TemplateId feeds both this attribute and TemplateName, so the registered id and the reported
    /// name stay in step.
    /// </summary>
    [Template(ChartLiveTemplate.TemplateId, ScreenEditMode.SingleRecord)]
    [TargetPlatform("MobileWeb")]
    [Export(typeof(IScreenTemplateFactory))]
    internal class ChartLiveTemplateFactory : IScreenTemplateFactory
    {
        IScreenTemplate IScreenTemplateFactory.CreateScreenTemplate()
        {
            return new ChartLiveTemplate();
        }
    }

    internal class ChartLiveTemplate : IScreenTemplate, IScreenTemplateMetadata
    {
        internal const string TemplateId = "EJ.DataVisualization:ChartLiveTemplate";

        /// <summary>
        /// Nothing happens without a primary data source; each later step builds on the content
        /// item made before it.
        /// </summary>
        public void Generate(IScreenTemplateHost host)
        {
            string key = string.Empty;
            if (host.PrimaryDataSourceProperty != null)
            {
                // The explicit cast throws InvalidCastException if the source is not a collection
                // property, which is what RootDataSource asks the designer for.
                ScreenCollectionProperty enumerableProperty = (ScreenCollectionProperty)host.PrimaryDataSourceProperty;

                // The sequence's element type is the entity whose name gives the group name, the
                // item name and the RenderedList key.
                var entity = host.FindGlobalModelItem<Microsoft.LightSwitch.Model.ISequenceType>(enumerableProperty.PropertyType).ElementType;
                string listName = entity.Name + "List";
                var mainList = host.AddContentItem(host.ScreenTabPagesContentItem, listName, Microsoft.LightSwitch.Model.ContentItemKind.Details);
                var listItem = host.AddContentItem(mainList, entity.Name, host.PrimaryDataSourceProperty);
                listItem.View = "EJ.DataVisualization:CollectionCustomControl";
                host.SetControlPropertyValue(listItem, "EJ.DataVisualization:CollectionCustomControl", "Control", "ejChartLive");
                host.ExpandContentItem(listItem);
                string chartCode = EJ.DataVisualization.Resources.EJVisualizationResource.ejChartLive;

                // string.Format puts the screen name at {0} and the list item's name at {1} in the
                // resource text.
                host.AddScreenCodeBehind(string.Format(chartCode, host.ScreenName, listItem.Name));
                // Names are joined with no separator, e.g. screen "OrdersChart" and entity "Order"
                // give "OrdersChartOrder".
                key = host.ScreenName + entity.Name;
                // An existing key is overwritten rather than added again, so running Generate
                // twice for the same names leaves one entry.
                if (EJ.DataVisualization.Editors.RenderedList.items.ContainsKey(key))
                    EJ.DataVisualization.Editors.RenderedList.items[key] = "ejChartLive";
                else
                    EJ.DataVisualization.Editors.RenderedList.items.Add(key, "ejChartLive");
            }
        }

        public string Description 
        {
            get
            { 
                return "ChartLiveTemplate description";
            }
        }

        public string DisplayName 
        { 
            get
            { 
                return "ChartLiveTemplate";
            }
        }

        public Uri PreviewImage 
        {
            get
            { 
                return new Uri("/EJ.DataVisualization.Design;component/Resources/ScreenTemplateImages/ChartLiveTemplateLarge.png", UriKind.Relative);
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
                return "{0}ChartLiveTemplate";
            }
        }

        public Uri SmallIcon 
        {
            get
            { 
                return new Uri("/EJ.DataVisualization.Design;component/Resources/ScreenTemplateImages/ChartLiveTemplateSmall.png", UriKind.Relative); 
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
                return ChartLiveTemplate.TemplateId;
            }
        }
    }
}
