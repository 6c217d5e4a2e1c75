/*
 * Builds a mobile-web LightSwitch screen whose primary collection is displayed through the
 * ejRangeNavigatorNumeric custom control, and gives the designer this template's fixed metadata. A
 * MEF-exported factory returns a new template object. Generate builds a details group holding the
 * collection item and sets the control name on it. It adds code-behind formatted from a resource,
 * then stores the control name in RenderedList under a key built from the screen and entity names.
 */
namespace EJ.DataVisualization.ScreenTemplates
{
    using System;
    using System.ComponentModel.Composition;
    using Microsoft.LightSwitch.Designers.ScreenTemplates.Model;
    using Microsoft.LightSwitch.DesignTime;
    using Microsoft.LightSwitch.Model.Storage;
    
    /// <summary>
    /// TemplateId is used here and in TemplateName, so the id the designer registers matches the
    /// one the template reports.
    /// </summary>
    [Template(RangeNavigatorNumericTemplate.TemplateId, ScreenEditMode.SingleRecord)]
    [TargetPlatform("MobileWeb")]
    [Export(typeof(IScreenTemplateFactory))]
    internal class RangeNavigatorNumericTemplateFactory : IScreenTemplateFactory
    {
        IScreenTemplate IScreenTemplateFactory.CreateScreenTemplate()
        {
            return new RangeNavigatorNumericTemplate();
        }
    }

    internal class RangeNavigatorNumericTemplate : IScreenTemplate, IScreenTemplateMetadata
    {
        internal const string TemplateId = "EJ.DataVisualization:RangeNavigatorNumericTemplate";

        /// <summary>
        /// A null PrimaryDataSourceProperty ends the method with no change; the remaining steps
        /// must run in order because each needs the item created before it.
        /// </summary>
        public void Generate(IScreenTemplateHost host)
        {
            string key = string.Empty;
            if (host.PrimaryDataSourceProperty != null)
            {
                // The cast throws InvalidCastException when the data source is not a
                // ScreenCollectionProperty.
                ScreenCollectionProperty enumerableProperty = (ScreenCollectionProperty)host.PrimaryDataSourceProperty;

                // The entity is the element type of the sequence; its name is reused for the group
                // name, the item name and the key.
                var entity = host.FindGlobalModelItem<Microsoft.LightSwitch.Model.ISequenceType>(enumerableProperty.PropertyType).ElementType;
                string listName = entity.Name + "List";
                var mainList = host.AddContentItem(host.ScreenTabPagesContentItem, listName, Microsoft.LightSwitch.Model.ContentItemKind.Details);
                var listItem = host.AddContentItem(mainList, entity.Name, host.PrimaryDataSourceProperty);
                listItem.View = "EJ.DataVisualization:CollectionCustomControl";
                host.SetControlPropertyValue(listItem, "EJ.DataVisualization:CollectionCustomControl", "Control", "ejRangeNavigatorNumeric");
                host.ExpandContentItem(listItem);
                string rangeNavigatorNumericCode = EJ.DataVisualization.Resources.EJVisualizationResource.ejRangeNavigatorNumeric;

                // {0} in the resource receives the screen name and {1} receives the list item's
                // name.
                host.AddScreenCodeBehind(string.Format(rangeNavigatorNumericCode, host.ScreenName, listItem.Name));
                // With no separator, screen "ReadingsRange" and entity "Reading" give key
                // "ReadingsRangeReading".
                key = host.ScreenName + entity.Name;
                // An existing key is overwritten, so generating the same screen and entity again
                // leaves one entry.
                if (EJ.DataVisualization.Editors.RenderedList.items.ContainsKey(key))
                    EJ.DataVisualization.Editors.RenderedList.items[key] = "ejRangeNavigatorNumeric";
                else
                   EJ.DataVisualization.Editors.RenderedList.items.Add(key, "ejRangeNavigatorNumeric");
            }
        }

        public string Description 
        {
            get
            { 
                return "RangeNavigatorNumericTemplate description";
            }
        }

        public string DisplayName 
        { 
            get
            { 
                return "RangeNavigatorNumericTemplate";
            }
        }

        public Uri PreviewImage 
        {
            get
            { 
                return new Uri("/EJ.DataVisualization.Design;component/Resources/ScreenTemplateImages/RangeNavigatorNumericTemplateLarge.png", UriKind.Relative);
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
                return "{0}RangeNavigatorNumericTemplate";
            }
        }

        public Uri SmallIcon 
        {
            get
            { 
                return new Uri("/EJ.DataVisualization.Design;component/Resources/ScreenTemplateImages/RangeNavigatorNumericTemplateSmall.png", UriKind.Relative); 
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
                return RangeNavigatorNumericTemplate.TemplateId;
            }
        }
    }
}
