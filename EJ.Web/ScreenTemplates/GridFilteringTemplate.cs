/*
 * Builds a LightSwitch screen with a filtering grid for a collection data source. Generate adds a
 * group under the tab pages and places the collection in it, shown with the collection custom
 * control and with Control set to ejGrid. It then adds the filtering code-behind and records the
 * widget in RenderedList under the screen and element type names. The metadata properties describe
 * the template to the designer and tie it to its factory through TemplateId.
 */
using Microsoft.LightSwitch;
using Microsoft.LightSwitch.Designers.ScreenTemplates.Model;
using System;
using System.Resources;
using Microsoft.LightSwitch.Model;
using Microsoft.LightSwitch.Model.Storage; // ContentItem
using System.Collections.Generic;
using EJ.Web.Resources;
using EJ.Web.Editors;

namespace EJ.Web.ScreenTemplates
{
    class GridFilteringTemplate : IScreenTemplate, IScreenTemplateMetadata
    {
        /// <summary>
        /// Must match the Template attribute on GridFilteringTemplateFactory, which reads this
        /// constant.
        /// </summary>
        internal const string TemplateId = "EJ.Web:GridFilteringTemplate";

        public void Generate(IScreenTemplateHost host)
        {
            string keyString = string.Empty;
            // Nothing is generated when there is no primary data source; otherwise the cast
            // expects a collection property, in line with RootDataSource.
            if (host.PrimaryDataSourceProperty != null)
            {
                ScreenCollectionProperty collectionProp = (ScreenCollectionProperty)host.PrimaryDataSourceProperty;
                IDataType elementType = host.FindGlobalModelItem<ISequenceType>(collectionProp.PropertyType).ElementType;
                // Example: element type Product gives a group named ProductList holding a grid
                // content item named Product.
                string gridName = elementType.Name + "List";

                ContentItem gridContentItem = host.AddContentItem(host.ScreenTabPagesContentItem, gridName, ContentItemKind.Group);

                // Add grid for filterting collection
                ContentItem collectionContentItem = host.AddContentItem(gridContentItem, elementType.Name, host.PrimaryDataSourceProperty);

                collectionContentItem.View = "EJ.Web:CollectionCustomControl";
                host.SetControlPropertyValue(collectionContentItem, "EJ.Web:CollectionCustomControl", "Control", "ejGrid");

                // Expand the grid content item
                host.ExpandContentItem(collectionContentItem);

                // Provide the required code-behind for the grid
                string codeBehind = EJControlResource.ejGridFiltering; 
                // The resource's {0} and {1} receive the screen name and the grid content item's
                // name, the pair GetCodeBlock later uses to locate this block.
                host.AddScreenCodeBehind(string.Format(codeBehind, host.ScreenName, collectionContentItem.Name));


                // Records ejGrid, the widget set in Control, so a later widget change replaces
                // this block in the code file.
                keyString = host.ScreenName + elementType.Name;
                // The key lines up with the one EJWebControl builds from the screen and content
                // item names while the content item keeps the element type's name.
                if (RenderedList.items.ContainsKey(keyString))
                {
                    RenderedList.items[keyString] = "ejGrid";
                }
                else
                {
                    RenderedList.items.Add(keyString, "ejGrid");

                }
            }
        }

        public string Description
        {
            get { return "GridFilteringTemplate description"; } 
        }

        public string DisplayName
        {
            get { return "GridFiltering Screen"; } 
        }

        public Uri PreviewImage
        {
            get { return new Uri("/EJ.Web.Design;component/Resources/ScreenTemplateImages/GridFilteringTemplateLarge.png", UriKind.Relative); } 
        }

        public RootDataSourceType RootDataSource
        {
            get { return RootDataSourceType.Collection; }
        }

        public string ScreenNameFormat
        {
            // The host fills {0} when it names the new screen.
            get { return "{0}GridFilteringTemplate"; } 
        }

        public Uri SmallIcon
        {
            get { return new Uri("/EJ.Web.Design;component/Resources/ScreenTemplateImages/GridFilteringTemplateSmall.png", UriKind.Relative); } 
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
