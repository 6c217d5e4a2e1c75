using System;
using System.Collections.Generic;
using Microsoft.LightSwitch.Designers;
using Microsoft.LightSwitch.Designers.ScreenTemplates;
using Microsoft.LightSwitch.DesignTime;
using Microsoft.LightSwitch.Designers.ScreenTemplates.Model;
using Microsoft.LightSwitch.Model;
using Microsoft.LightSwitch.Model.Storage;
using System.ComponentModel.Composition;
using System.Resources;
using System.Dynamic;

namespace EJ.DataVisualization.ScreenTemplates
{
    /// <summary>
    /// Screen template factory that offers the bullet graph template for MobileWeb screens.
    /// </summary>
    [Template(BulletGraphTemplate.TemplateId, ScreenEditMode.ViewDataOnly)]
    [Export(typeof(IScreenTemplateFactory))]
    [TargetPlatform("MobileWeb")]
    class BulletGraphTemplateFactory : IScreenTemplateFactory
    {
        IScreenTemplate IScreenTemplateFactory.CreateScreenTemplate()
        {
            return new BulletGraphTemplate();
        }
    }

    /// <summary>
    /// BulletGraphTemplate builds a screen that shows a collection in a bullet graph.
    /// </summary>
    class BulletGraphTemplate : IScreenTemplate, IScreenTemplateMetadata
    {
        internal const string TemplateId = "EJ.DataVisualization:BulletGraphTemplate";
        /// <summary>
        /// Implementation of IScreenTemplate.Generate that adds the bullet graph content item and its screen code.
        /// </summary>
        /// <param name="host">An IScreenTemplateHost object that represents the temporary data structures that are available for the screen template to modify.  When the IScreenTemplate.Generate method completes execution, the LightSwitch generates new screen and code files based on the changes made to these data structures by the screen template.</param>
        public void Generate(IScreenTemplateHost host)
        {
            string key = string.Empty;
            // Without a primary data source nothing is generated, and the screen stays empty.
            if (host.PrimaryDataSourceProperty != null)
            {
                // The cast assumes the root is a collection property, which RootDataSource
                // restricts it to.
                ScreenCollectionProperty globalProperty = (ScreenCollectionProperty)host.PrimaryDataSourceProperty;
                var entityType = host.FindGlobalModelItem<ISequenceType>(globalProperty.PropertyType).ElementType;
                // The tab group is named after the entity type with List added.
                var tabGroupName = entityType.Name + "List";
                ContentItem tabGroup = host.AddContentItem(host.ScreenTabPagesContentItem, tabGroupName, ContentItemKind.Group);
                var childItem = host.AddContentItem(tabGroup, entityType.Name, host.PrimaryDataSourceProperty);
                childItem.View = "EJ.DataVisualization:CollectionCustomControl";
                // The Control value must match a key that GetCodeTemplate recognizes for the edit
                // link to regenerate the script.
                host.SetControlPropertyValue(childItem, "EJ.DataVisualization:CollectionCustomControl", "Control", "ejBulletGraph");
                host.ExpandContentItem(childItem);
                // add screen code
                string codeTemplate = Resources.EJVisualizationResource.ejBulletGraph;
                // Fills the template's {0} and {1} with the screen name and the content item's
                // name.
                host.AddScreenCodeBehind(string.Format(codeTemplate, host.ScreenName, childItem.Name));
                // The key uses the entity type name, while the edit link uses the content item
                // name. The two line up only when the item kept the entity name.
                key = host.ScreenName + entityType.Name;
                if (Editors.RenderedList.items.ContainsKey(key))
                {
                    Editors.RenderedList.items[key] = "ejBulletGraph";
                }
                else
                {
                    Editors.RenderedList.items.Add(key, "ejBulletGraph");
                }
            }
        }
        public string Description
        {
            get { return "BulletGraphTemplate description"; }
        }
        public string DisplayName
        {
            get { return "BulletGraphTemplate"; }
        }
        public Uri PreviewImage
        {
            get { return new Uri("/EJ.DataVisualization.Design;component/Resources/ScreenTemplateImages/BulletGraphTemplateLarge.png", UriKind.Relative); }
        }
        public RootDataSourceType RootDataSource
        {
            get { return RootDataSourceType.GlobalOrLocalCollectionProperty; }
        }
        public string ScreenNameFormat
        {
            get { return "{0}BulletGraphTemplate"; }
        }
        public Uri SmallIcon
        {
            get { return new Uri("/EJ.DataVisualization.Design;component/Resources/ScreenTemplateImages/BulletGraphTemplateSmall.png", UriKind.Relative); }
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
