/*
 * Builds a mobile-web LightSwitch screen that shows a collection through the ejMap custom control,
 * and exposes fixed template metadata. The exported factory hands out a new MapTemplate. Generate
 * adds a list-kind group under the tab pages, places the primary collection in it with the control
 * set to ejMap, and appends code-behind formatted from a resource. It then records ejMap in the
 * static RenderedList table.
 */
namespace EJ.DataVisualization.ScreenTemplates
{
    using System;
    using System.ComponentModel.Composition;
    using Microsoft.LightSwitch.Designers.ScreenTemplates.Model;
    using Microsoft.LightSwitch.DesignTime;
    using Microsoft.LightSwitch.Model.Storage;
    
    /// <summary>
    /// MEF discovers this factory through Export; the template appears only for the MobileWeb
    /// target.
    /// </summary>
    [Template(MapTemplate.TemplateId, ScreenEditMode.SingleRecord)]
    [TargetPlatform("MobileWeb")]
    [Export(typeof(IScreenTemplateFactory))]
    internal class MapTemplateFactory : IScreenTemplateFactory
    {
        IScreenTemplate IScreenTemplateFactory.CreateScreenTemplate()
        {
            return new MapTemplate();
        }
    }

    internal class MapTemplate : IScreenTemplate, IScreenTemplateMetadata
    {
        internal const string TemplateId = "EJ.DataVisualization:MapTemplate";

        /// <summary>
        /// Without a primary data source the method returns without changing the screen.
        /// </summary>
        public void Generate(IScreenTemplateHost host)
        {
            string key = string.Empty;
            if (host.PrimaryDataSourceProperty != null)
            {
                // An explicit cast, so a non-collection data source throws InvalidCastException.
                ScreenCollectionProperty enumerableProperty = (ScreenCollectionProperty)host.PrimaryDataSourceProperty;

                var entity = host.FindGlobalModelItem<Microsoft.LightSwitch.Model.ISequenceType>(enumerableProperty.PropertyType).ElementType;
                string listName = entity.Name + "List";
                // The group uses ContentItemKind.List, not Details, and is named from the entity,
                // e.g. "Store" gives "StoreList".
                var mainList = host.AddContentItem(host.ScreenTabPagesContentItem, listName, Microsoft.LightSwitch.Model.ContentItemKind.List);
                var listItem = host.AddContentItem(mainList, entity.Name, host.PrimaryDataSourceProperty);
                listItem.View = "EJ.DataVisualization:CollectionCustomControl";
                host.SetControlPropertyValue(listItem, "EJ.DataVisualization:CollectionCustomControl", "Control", "ejMap");
                host.ExpandContentItem(listItem);
                string mapCode = EJ.DataVisualization.Resources.EJVisualizationResource.ejMap;

                // The resource text receives the screen name as {0} and the list item's name as
                // {1}.
                host.AddScreenCodeBehind(string.Format(mapCode, host.ScreenName, listItem.Name));
                // Screen and entity names are joined directly, e.g. "StoresMap" and "Store" give
                // "StoresMapStore".
                key = host.ScreenName + entity.Name;
               // Updating an existing key rather than adding it again keeps a single entry when
               // the same screen is regenerated.
               if (EJ.DataVisualization.Editors.RenderedList.items.ContainsKey(key))
                    EJ.DataVisualization.Editors.RenderedList.items[key] = "ejMap";
                else
                   EJ.DataVisualization.Editors.RenderedList.items.Add(key, "ejMap");
            }
        }

        public string Description 
        {
            get
            { 
                return "MapTemplate description";
            }
        }

        public string DisplayName 
        { 
            get
            { 
                return "MapTemplate";
            }
        }

        public Uri PreviewImage 
        {
            get
            { 
                return new Uri("/EJ.DataVisualization.Design;component/Resources/ScreenTemplateImages/MapTemplateLarge.png", UriKind.Relative);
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
                return "{0}MapTemplate";
            }
        }

        public Uri SmallIcon 
        {
            get
            { 
                return new Uri("/EJ.DataVisualization.Design;component/Resources/ScreenTemplateImages/MapTemplateSmall.png", UriKind.Relative); 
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
                return MapTemplate.TemplateId;
            }
        }
    }
}
