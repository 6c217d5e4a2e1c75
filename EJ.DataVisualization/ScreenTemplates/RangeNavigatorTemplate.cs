/*
 * Builds a mobile-web LightSwitch screen that presents a collection through the ejRangeNavigator
 * custom control, and supplies the template picker's fixed metadata. The exported factory creates
 * the template for the designer. Generate nests the primary collection in a details group under
 * the tab pages and chooses ejRangeNavigator on the collection custom control. It adds code-behind
 * formatted from a resource string and records the control in the shared RenderedList table.
 */
namespace EJ.DataVisualization.ScreenTemplates
{
    using System;
    using System.ComponentModel.Composition;
    using Microsoft.LightSwitch.Designers.ScreenTemplates.Model;
    using Microsoft.LightSwitch.DesignTime;
    using Microsoft.LightSwitch.Model.Storage;
    
    /// <summary>
    /// Export makes the factory discoverable through MEF; TargetPlatform restricts it to MobileWeb,
    /// and the Template attribute registers TemplateId in single-record mode.
    /// </summary>
    [Template(RangeNavigatorTemplate.TemplateId, ScreenEditMode.SingleRecord)]
    [TargetPlatform("MobileWeb")]
    [Export(typeof(IScreenTemplateFactory))]
    internal class RangeNavigatorTemplateFactory : IScreenTemplateFactory
    {
        IScreenTemplate IScreenTemplateFactory.CreateScreenTemplate()
        {
            return new RangeNavigatorTemplate();
        }
    }

    internal class RangeNavigatorTemplate : IScreenTemplate, IScreenTemplateMetadata
    {
        internal const string TemplateId = "EJ.DataVisualization:RangeNavigatorTemplate";

        /// <summary>
        /// No changes are made when the screen lacks a primary data source.
        /// </summary>
        public void Generate(IScreenTemplateHost host)
        {
            string key = string.Empty;
            if (host.PrimaryDataSourceProperty != null)
            {
                // Only a collection property passes this cast; any other source throws
                // InvalidCastException.
                ScreenCollectionProperty enumerableProperty = (ScreenCollectionProperty)host.PrimaryDataSourceProperty;

                var entity = host.FindGlobalModelItem<Microsoft.LightSwitch.Model.ISequenceType>(enumerableProperty.PropertyType).ElementType;
                string listName = entity.Name + "List";
                // The group name comes from the entity, e.g. "Trade" becomes "TradeList", and the
                // collection item is added inside it next.
                var mainList = host.AddContentItem(host.ScreenTabPagesContentItem, listName, Microsoft.LightSwitch.Model.ContentItemKind.Details);
                var listItem = host.AddContentItem(mainList, entity.Name, host.PrimaryDataSourceProperty);
                listItem.View = "EJ.DataVisualization:CollectionCustomControl";
                host.SetControlPropertyValue(listItem, "EJ.DataVisualization:CollectionCustomControl", "Control", "ejRangeNavigator");
                host.ExpandContentItem(listItem);
                string rangeNavigatorCode = EJ.DataVisualization.Resources.EJVisualizationResource.ejRangeNavigator;

                // string.Format places the screen name at {0} and the list item's name at {1} in
                // the resource text.
                host.AddScreenCodeBehind(string.Format(rangeNavigatorCode, host.ScreenName, listItem.Name));
                // Example: screen "TradesRange" and entity "Trade" produce the key
                // "TradesRangeTrade".
                key = host.ScreenName + entity.Name;
                // The check replaces the stored value for a known key instead of adding the same
                // key a second time.
                if (EJ.DataVisualization.Editors.RenderedList.items.ContainsKey(key))
                    EJ.DataVisualization.Editors.RenderedList.items[key] = "ejRangeNavigator";
                else
                    EJ.DataVisualization.Editors.RenderedList.items.Add(key, "ejRangeNavigator");
            }
        }

        public string Description 
        {
            get
            { 
                return "RangeNavigatorTemplate description";
            }
        }

        public string DisplayName 
        { 
            get
            { 
                return "RangeNavigatorTemplate";
            }
        }

        public Uri PreviewImage 
        {
            get
            { 
                return new Uri("/EJ.DataVisualization.Design;component/Resources/ScreenTemplateImages/RangeNavigatorTemplateLarge.png", UriKind.Relative);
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
                return "{0}RangeNavigatorTemplate";
            }
        }

        public Uri SmallIcon 
        {
            get
            { 
                return new Uri("/EJ.DataVisualization.Design;component/Resources/ScreenTemplateImages/RangeNavigatorTemplateSmall.png", UriKind.Relative); 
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
                return RangeNavigatorTemplate.TemplateId;
            }
        }
    }
}
