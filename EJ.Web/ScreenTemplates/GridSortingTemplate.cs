using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.LightSwitch;
using Microsoft.LightSwitch.Model;
using Microsoft.LightSwitch.Designers.ScreenTemplates.Model;
using Microsoft.LightSwitch.Model.Storage;
using EJ.Web.Editors;
using EJ.Web.Resources;

namespace EJ.Web.ScreenTemplates
{
    /// <summary>
    /// Represents the Grid Screen Template.
    /// </summary>
    class GridSortingTemplate : IScreenTemplate
    {
        #region Constructor

        /// <summary>
        /// This is the ID that identifies this screen template.
        /// This is used by the TemplateAttribute class.
        /// </summary>
        internal const string TemplateId = "EJ.Web:GridSortingTemplate";

        #endregion

        /// <summary>
        /// Generates the specified screen template from the host.
        /// </summary>
        /// <param name="host">Host to add items to.</param>
        public void Generate(IScreenTemplateHost host)
        {
            // Stays empty when the screen has no primary data source, and in that case nothing is
            // recorded in RenderedList.
            string keyString = string.Empty;
            
            // With no primary data source the template adds nothing to the screen, so the user
            // gets an empty screen and no error.
            if (host.PrimaryDataSourceProperty != null)
            {
                // This is a hard cast, so a primary property that is not a
                // ScreenCollectionProperty throws InvalidCastException here. RootDataSource below
                // asks the designer for an entity collection.
                var primaryDataSourceProperty = (ScreenCollectionProperty)host.PrimaryDataSourceProperty;

                //
                // Find the type of data we're binding to.
                //
                IDataType elementType = host.FindGlobalModelItem<ISequenceType>(
                    primaryDataSourceProperty.PropertyType).ElementType;

                // For example, an element type Customer gives the table the name "CustomerList".
                var displayName = elementType.Name + "List";

                //
                // Create a table for the collection.  We need to create this 
                // instead of binding directly to the collection so we can add
                // paging, sorting, and filtering at runtime.
                //
                ContentItem table = host.AddContentItem(
                    host.ScreenTabPagesContentItem, displayName,
                    ContentItemKind.Collection);

                ContentItem collection = host.AddContentItem(
                    table, elementType.Name, host.PrimaryDataSourceProperty);

                //
                // Set the control for the collection.  We bind to it so it is
                // loaded once and is not showing the busy icon.
                //
                collection.View = "EJ.Web:CollectionCustomControl";
                // This is the same "ejGrid" widget the other grid templates use. Sorting is
                // supplied only by the ejGridSorting code-behind.
                host.SetControlPropertyValue(collection,
                    "EJ.Web:CollectionCustomControl", "Control", "ejGrid");
                host.ExpandContentItem(collection);

                // This resource is a format string. {0} becomes the screen name and {1} becomes
                // the collection item's name, so any literal braces in it have to be doubled.
                string codeBehind = EJControlResource.ejGridSorting;

                // collection.Name is read after AddContentItem, so it is the name the host
                // actually gave the item, which may differ from elementType.Name.
                host.AddScreenCodeBehind(
                    string.Format(
                        codeBehind,
                        host.ScreenName, collection.Name));

                // The key is the screen name joined directly to the element type name, for example
                // "OrdersGrid" + "Customer" = "OrdersGridCustomer". Different pairs can produce
                // the same key.
                keyString = host.ScreenName + elementType.Name;
                // Running the template again for the same key overwrites the existing entry
                // instead of throwing on a duplicate Add.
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

        #region IScreenTemplateMetadata Members

        public string Description
        {
            get { return "GridSortingTemplate description"; }
        }

        public string DisplayName
        {
            get { return "GridSorting Screen"; }
        }

        public Uri PreviewImage
        {
            get { return new Uri("/EJ.Web.Design;component/Resources/ScreenTemplateImages/GridSortingTemplateLarge.png", UriKind.Relative); }
        }

        public RootDataSourceType RootDataSource
        {
            get { return RootDataSourceType.EntityCollection; }
        }

        /// <summary>
        /// This is how the name will show up in the designer.  
        /// {0} will be replaced by the EntityCollection name.
        /// </summary>
        public string ScreenNameFormat
        {
            // For example, a collection named Customers produces a screen named
            // "CustomersGridSortingTemplate".
            get { return "{0}GridSortingTemplate"; }
        }

        /// <summary>
        /// Small icon to be used in the Add Screen Dialog
        /// </summary>
        public Uri SmallIcon
        {
            get { return new Uri("/EJ.Web.Design;component/Resources/ScreenTemplateImages/GridSortingTemplateSmall.png", UriKind.Relative); }
        }

        public bool SupportsChildCollections
        {
            get { return true; }
        }

        public string TemplateName
        {
            get { return TemplateId; }
        }

        #endregion
    }
}
