using System;
using System.Linq;
using Microsoft.LightSwitch;
using Microsoft.LightSwitch.Model;
using Microsoft.LightSwitch.Designers.ScreenTemplates.Model;
using Microsoft.LightSwitch.Model.Storage;
using EJ.Web.Resources;
using EJ.Web.Editors;

namespace EJ.Web.ScreenTemplates
{
    /// <summary>
    /// Represents the Report Viewer Screen Template.
    /// </summary>
    class ReportViewerTemplate : IScreenTemplate
    {
        #region Constructor

        /// <summary>
        /// This is the ID that identifies this screen template.
        /// This is used by the TemplateAttribute class.
        /// </summary>
        internal const string TemplateId = "EJ.Web:ReportViewerTemplate";

        #endregion

        /// <summary>
        /// Generates the specified screen template from the host.
        /// </summary>
        /// <param name="host">Host to add items to.</param>
        public void Generate(IScreenTemplateHost host)
        {
           // Unlike the grid and schedule templates, this template always records a RenderedList
           // entry, even when the screen has no data source.
           string keyString=string.Empty;
            
            //
            // Find the type of data we're binding to.
            //
            var primaryDataSourceProperty = (ScreenCollectionProperty)host.PrimaryDataSourceProperty;
            IDataType elementType = null;
            // A screen without a primary collection is still generated, and fixed fallback names
            // stand in for the element type.
            if (primaryDataSourceProperty != null)
            {
                elementType = host.FindGlobalModelItem<ISequenceType>(
                    primaryDataSourceProperty.PropertyType).ElementType;
            }

            // For example, element type Sale gives "SaleReport", and no data source gives
            // "ReportViewerControlReport".
            string displayName = elementType != null ? elementType.Name + "Report" : "ReportViewerControlReport";

            //
            // Create a custom control for RS Viewer 
            //            
            var reportViewer = host.AddContentItem(
                host.ScreenTabPagesContentItem, displayName,
                ContentItemKind.HtmlContent);
          
            //
            // Note that we *dont* set the data binding to point to the entity
            // collection.  Instead, we leave it up to the control.
            //
            reportViewer.View = "EJ.Web:ScreenCustomControl";

            // This resource is a format string. {0} becomes the screen name and {1} becomes the
            // viewer item's name, so any literal braces in it have to be doubled.
            string codeBehind = EJControlResource.ejReportViewer;

            // reportViewer.Name is read after AddContentItem, so it is the name the host actually
            // gave the item.
            host.AddScreenCodeBehind(
                string.Format(
                    codeBehind,
                    host.ScreenName, reportViewer.Name));
         
            // This fallback has to match the one used for displayName so that the key and the item
            // name stay consistent when there is no data source.
            string elementName = elementType != null ? elementType.Name : "ReportViewerControl";
            // For example, screen "Sales" with no data source gives the key
            // "SalesReportViewerControl".
            keyString = host.ScreenName + elementName;
            // Running the template again for the same key overwrites the existing entry instead of
            // throwing on a duplicate Add.
            if (RenderedList.items.ContainsKey(keyString))
            {
                RenderedList.items[keyString] = "ejReportViewer";
            }
            else
            {
                RenderedList.items.Add(keyString, "ejReportViewer");
            }
        }

        #region IScreenTemplateMetadata Members

        public string Description
        {
            get { return "ReportViewerTemplate description"; }
        }

        public string DisplayName
        {
            get { return "ReportViewerTemplate"; }
        }

        public Uri PreviewImage
        {
            get { return new Uri("/EJ.Web.Design;component/Resources/ScreenTemplateImages/ReportViewerTemplateLarge.png", UriKind.Relative); }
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
            // For example, a collection named Sales produces a screen named
            // "SalesReportViewerTemplate".
            get { return "{0}ReportViewerTemplate"; }
        }

        /// <summary>
        /// Small icon to be used in the Add Screen Dialog
        /// </summary>
        public Uri SmallIcon
        {
            get { return new Uri("/EJ.Web.Design;component/Resources/ScreenTemplateImages/ReportViewerTemplateSmall.png", UriKind.Relative); }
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
