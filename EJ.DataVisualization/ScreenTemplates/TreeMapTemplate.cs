/*
 * Builds a mobile-web LightSwitch screen that shows a collection through the ejTreeMap custom
 * control, and describes the template to the designer with fixed values. The MEF-exported factory
 * supplies a new TreeMapTemplate. Generate places the primary collection in a details group and
 * sets the control to ejTreeMap. It then appends code-behind formatted from a resource and records
 * ejTreeMap in the static RenderedList table.
 */
namespace EJ.DataVisualization.ScreenTemplates
{
    using System;
    using System.ComponentModel.Composition;
    using Microsoft.LightSwitch.Designers.ScreenTemplates.Model;
    using Microsoft.LightSwitch.DesignTime;
    using Microsoft.LightSwitch.Model.Storage;
    
    /// <summary>
    /// TemplateName returns the same TemplateId constant, so the registration and the metadata
    /// always agree.
    /// </summary>
    [Template(TreeMapTemplate.TemplateId, ScreenEditMode.SingleRecord)]
    [TargetPlatform("MobileWeb")]
    [Export(typeof(IScreenTemplateFactory))]
    internal class TreeMapTemplateFactory : IScreenTemplateFactory
    {
        IScreenTemplate IScreenTemplateFactory.CreateScreenTemplate()
        {
            return new TreeMapTemplate();
        }
    }

    internal class TreeMapTemplate : IScreenTemplate, IScreenTemplateMetadata
    {
        internal const string TemplateId = "EJ.DataVisualization:TreeMapTemplate";

        /// <summary>
        /// The method does nothing unless the screen has a primary data source.
        /// </summary>
        public void Generate(IScreenTemplateHost host)
        {
            string key = string.Empty;
            if (host.PrimaryDataSourceProperty != null)
            {
                // The explicit cast throws InvalidCastException when the data source is not a
                // collection; RootDataSource asks for a collection root.
                ScreenCollectionProperty enumerableProperty = (ScreenCollectionProperty)host.PrimaryDataSourceProperty;

                // The sequence's element type names the group, the item and the RenderedList key.
                var entity = host.FindGlobalModelItem<Microsoft.LightSwitch.Model.ISequenceType>(enumerableProperty.PropertyType).ElementType;
                string listName = entity.Name + "List";
                var mainList = host.AddContentItem(host.ScreenTabPagesContentItem, listName, Microsoft.LightSwitch.Model.ContentItemKind.Details);
                var listItem = host.AddContentItem(mainList, entity.Name, host.PrimaryDataSourceProperty);
                listItem.View = "EJ.DataVisualization:CollectionCustomControl";
                host.SetControlPropertyValue(listItem, "EJ.DataVisualization:CollectionCustomControl", "Control", "ejTreeMap");
                host.ExpandContentItem(listItem);
                string treeMapCode = EJ.DataVisualization.Resources.EJVisualizationResource.ejTreeMap;

                // The resource text gets the screen name at {0} and the list item's name at {1}.
                host.AddScreenCodeBehind(string.Format(treeMapCode, host.ScreenName, listItem.Name));
                // The names are concatenated, e.g. "RegionsTree" and "Region" give
                // "RegionsTreeRegion".
                key = host.ScreenName + entity.Name;
                // A known key is overwritten instead of added again, so regenerating the same
                // screen keeps a single entry.
                if (EJ.DataVisualization.Editors.RenderedList.items.ContainsKey(key))
                    EJ.DataVisualization.Editors.RenderedList.items[key] = "ejTreeMap";
                else
                    EJ.DataVisualization.Editors.RenderedList.items.Add(key, "ejTreeMap");
            }
        }

        public string Description 
        {
            get
            { 
                return "TreeMapTemplate description";
            }
        }

        public string DisplayName 
        { 
            get
            { 
                return "TreeMapTemplate";
            }
        }

        public Uri PreviewImage 
        {
            get
            { 
                return new Uri("/EJ.DataVisualization.Design;component/Resources/ScreenTemplateImages/TreeMapTemplateLarge.png", UriKind.Relative);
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
                return "{0}TreeMapTemplate";
            }
        }

        public Uri SmallIcon 
        {
            get
            { 
                return new Uri("/EJ.DataVisualization.Design;component/Resources/ScreenTemplateImages/TreeMapTemplateSmall.png", UriKind.Relative); 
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
                return TreeMapTemplate.TemplateId;
            }
        }
    }
}
