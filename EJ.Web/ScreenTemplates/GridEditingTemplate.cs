/*
 * Builds a LightSwitch screen with an editable grid for a collection data source. Generate adds a
 * group under the tab pages and places the collection in it, shown with the collection custom
 * control and with Control set to ejGrid. It then adds the editing code-behind and records ejGrid
 * in RenderedList, so a later widget change in the property sheet rewrites that block. The
 * metadata properties describe the template to the designer and tie it to its factory through
 * TemplateId.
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
    class GridEditingTemplate : IScreenTemplate, IScreenTemplateMetadata
    {
        /// <summary>
        /// Must match the Template attribute on GridEditingTemplateFactory, which reads this
        /// constant.
        /// </summary>
        internal const string TemplateId = "EJ.Web:GridEditingTemplate";

        public void Generate(IScreenTemplateHost host)
        {
            string keyString = string.Empty;
            // With no primary data source nothing is generated; otherwise the cast expects a
            // collection property, in line with RootDataSource.
            if (host.PrimaryDataSourceProperty != null)
            {
                ScreenCollectionProperty collectionProp = (ScreenCollectionProperty)host.PrimaryDataSourceProperty;
                IDataType elementType = host.FindGlobalModelItem<ISequenceType>(collectionProp.PropertyType).ElementType;
                // Example: element type Customer gives a group named CustomerList holding a grid
                // content item named Customer.
                string gridName = elementType.Name + "List";

                ContentItem gridContentItem = host.AddContentItem(host.ScreenTabPagesContentItem, gridName, ContentItemKind.Group);

                // Add Grid for editing collection
                ContentItem collectionContentItem = host.AddContentItem(gridContentItem, elementType.Name, host.PrimaryDataSourceProperty);

                collectionContentItem.View = "EJ.Web:CollectionCustomControl";
                host.SetControlPropertyValue(collectionContentItem, "EJ.Web:CollectionCustomControl", "Control", "ejGrid");

                // Expand the grid content item
                host.ExpandContentItem(collectionContentItem);

                // Provide the required code-behind 
                string codeBehind = EJControlResource.ejGridEditing; //actual code for the control behind
                // The resource's {0} and {1} receive the screen name and the grid content item's
                // name, the same pair GetCodeBlock uses to locate this block later.
                host.AddScreenCodeBehind(string.Format(codeBehind, host.ScreenName, collectionContentItem.Name));
               
                // The key matches the one EJWebControl builds from the screen and content item
                // names, as long as the content item keeps the element type's name.
                keyString = host.ScreenName + elementType.Name;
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
            get { return "GridEditingTemplate description"; } 
        }

        public string DisplayName
        {
            get { return "GridEditing Screen"; } 
        }

        public Uri PreviewImage
        {
            get { return new Uri("/EJ.Web.Design;component/Resources/ScreenTemplateImages/GridEditingTemplateLarge.png", UriKind.Relative); } 
        }

        public RootDataSourceType RootDataSource
        {
            get { return RootDataSourceType.Collection; }
        }

        public string ScreenNameFormat
        {
            // The host fills {0} when it names the new screen.
            get { return "{0}GridEditingTemplate"; } 
        }

        public Uri SmallIcon
        {
            get { return new Uri("/EJ.Web.Design;component/Resources/ScreenTemplateImages/GridEditingTemplateSmall.png", UriKind.Relative); } 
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
