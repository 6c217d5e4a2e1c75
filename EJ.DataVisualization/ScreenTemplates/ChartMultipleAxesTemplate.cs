/*
 * Builds a mobile-web LightSwitch screen whose primary collection is shown through the
 * ejChartMultipleAxes custom control, and supplies the template picker's fixed metadata. The
 * MEF-exported factory creates the template. Generate then builds a details group under the tab
 * pages and puts the collection in it. It sets the control property, adds code-behind formatted
 * from a resource, and stores the control name in the static RenderedList table under a
 * screen-plus-entity key.
 */
namespace EJ.DataVisualization.ScreenTemplates
{
    using System;
    using System.ComponentModel.Composition;
    using Microsoft.LightSwitch.Designers.ScreenTemplates.Model;
    using Microsoft.LightSwitch.DesignTime;
    using Microsoft.LightSwitch.Model.Storage;
    
    /// <summary>
    /// Export lets MEF discover the factory; it is offered only for the MobileWeb platform in
    /// single-record edit mode.
    /// </summary>
    [Template(ChartMultipleAxesTemplate.TemplateId, ScreenEditMode.SingleRecord)]
    [TargetPlatform("MobileWeb")]
    [Export(typeof(IScreenTemplateFactory))]
    internal class ChartMultipleAxesTemplateFactory : IScreenTemplateFactory
    {
        IScreenTemplate IScreenTemplateFactory.CreateScreenTemplate()
        {
            return new ChartMultipleAxesTemplate();
        }
    }

    internal class ChartMultipleAxesTemplate : IScreenTemplate, IScreenTemplateMetadata
    {
        internal const string TemplateId = "EJ.DataVisualization:ChartMultipleAxesTemplate";

        /// <summary>
        /// Returns at once when PrimaryDataSourceProperty is null; otherwise it runs the steps in
        /// order, as each uses the previous content item.
        /// </summary>
        public void Generate(IScreenTemplateHost host)
        {
            string key = string.Empty;
            if (host.PrimaryDataSourceProperty != null)
            {
                // The cast throws InvalidCastException for any data source that is not a
                // ScreenCollectionProperty.
                ScreenCollectionProperty enumerableProperty = (ScreenCollectionProperty)host.PrimaryDataSourceProperty;

                var entity = host.FindGlobalModelItem<Microsoft.LightSwitch.Model.ISequenceType>(enumerableProperty.PropertyType).ElementType;
                string listName = entity.Name + "List";
                // The group is named from the entity, e.g. entity "Sale" gives "SaleList", and
                // holds the single collection item added next.
                var mainList = host.AddContentItem(host.ScreenTabPagesContentItem, listName, Microsoft.LightSwitch.Model.ContentItemKind.Details);
                var listItem = host.AddContentItem(mainList, entity.Name, host.PrimaryDataSourceProperty);
                listItem.View = "EJ.DataVisualization:CollectionCustomControl";
                host.SetControlPropertyValue(listItem, "EJ.DataVisualization:CollectionCustomControl", "Control", "ejChartMultipleAxes");
                host.ExpandContentItem(listItem);
                string chartCode = EJ.DataVisualization.Resources.EJVisualizationResource.ejChartMultipleAxes;

                // The screen name replaces {0} and the list item's name replaces {1} in the
                // resource text.
                host.AddScreenCodeBehind(string.Format(chartCode, host.ScreenName, listItem.Name));
                key = host.ScreenName + entity.Name;
                // The key check means a repeated screen and entity pair replaces the stored
                // control name instead of adding the key twice.
                if (EJ.DataVisualization.Editors.RenderedList.items.ContainsKey(key))
                    EJ.DataVisualization.Editors.RenderedList.items[key] = "ejChartMultipleAxes";
                else
                    EJ.DataVisualization.Editors.RenderedList.items.Add(key, "ejChartMultipleAxes");
            }
        }

        public string Description 
        {
            get
            { 
                return "ChartMultipleAxesTemplate description";
            }
        }

        public string DisplayName 
        { 
            get
            { 
                return "ChartMultipleAxesTemplate";
            }
        }

        public Uri PreviewImage 
        {
            get
            { 
                return new Uri("/EJ.DataVisualization.Design;component/Resources/ScreenTemplateImages/ChartMultipleAxesTemplateLarge.png", UriKind.Relative);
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
                return "{0}ChartMultipleAxesTemplate";
            }
        }

        public Uri SmallIcon 
        {
            get
            { 
                return new Uri("/EJ.DataVisualization.Design;component/Resources/ScreenTemplateImages/ChartMultipleAxesTemplateSmall.png", UriKind.Relative); 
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
                return ChartMultipleAxesTemplate.TemplateId;
            }
        }
    }
}
