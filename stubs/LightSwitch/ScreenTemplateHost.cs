// Stand-in for the LightSwitch designer: the screen host that a screen template fills in the Add
// Screen step.
using System;
using System.Collections.Generic;
using Microsoft.LightSwitch.Designers.ScreenTemplates.Model;
using Microsoft.LightSwitch.Model;
using Microsoft.LightSwitch.Model.Storage;

namespace LightSwitch.StandIn
{
    /// <summary>
    /// Holds one new screen for one template run: its name, its primary collection and the small
    /// model behind it, its content tree, control property values, expanded items and code-behind.
    /// </summary>
    public class ScreenTemplateHost : IScreenTemplateHost
    {
        readonly Dictionary<string, IDataType> globalModel = new Dictionary<string, IDataType>();
        readonly HashSet<string> itemNames = new HashSet<string>();

        /// <summary>
        /// With no collection name the screen has no primary data source.
        /// </summary>
        public ScreenTemplateHost(IScreenTemplateMetadata template, string collectionName, string entityName)
        {
            ScreenName = string.Format(template.ScreenNameFormat, collectionName ?? string.Empty);
            if (collectionName != null)
            {
                var entityType = new ModelType(entityName, null);
                var sequenceType = new ModelType(entityName + "Collection", entityType);
                globalModel.Add(entityType.Name, entityType);
                globalModel.Add(sequenceType.Name, sequenceType);
                PrimaryDataSourceProperty = new ScreenCollectionProperty { Name = collectionName, PropertyType = sequenceType.Name };
            }
            ScreenTabPagesContentItem = NewItem(null, "Tabs", ContentItemKind.Group, null);
            ControlPropertyValues = new Dictionary<Tuple<ContentItem, string, string>, object>();
            ExpandedItems = new HashSet<ContentItem>();
            CodeBehind = new List<string>();
        }

        public ScreenProperty PrimaryDataSourceProperty { get; private set; }

        public string ScreenName { get; private set; }

        public ContentItem ScreenTabPagesContentItem { get; private set; }

        /// <summary>
        /// Keyed by item, control id and property name.
        /// </summary>
        public Dictionary<Tuple<ContentItem, string, string>, object> ControlPropertyValues { get; private set; }

        public HashSet<ContentItem> ExpandedItems { get; private set; }

        /// <summary>
        /// The screen's code, in the order it was added.
        /// </summary>
        public List<string> CodeBehind { get; private set; }

        public T FindGlobalModelItem<T>(string id) where T : class
        {
            IDataType item;
            globalModel.TryGetValue(id, out item);
            return item as T;
        }

        public ContentItem AddContentItem(ContentItem parent, string name, ContentItemKind kind)
        {
            return NewItem(parent, name, kind, null);
        }

        public ContentItem AddContentItem(ContentItem parent, string name, ScreenProperty property)
        {
            var kind = property is ScreenCollectionProperty ? ContentItemKind.Collection : ContentItemKind.Details;
            return NewItem(parent, name, kind, property);
        }

        public void SetControlPropertyValue(ContentItem item, string controlId, string propertyName, object value)
        {
            ControlPropertyValues[Tuple.Create(item, controlId, propertyName)] = value;
        }

        public void ExpandContentItem(ContentItem item)
        {
            ExpandedItems.Add(item);
        }

        public void AddScreenCodeBehind(string code)
        {
            CodeBehind.Add(code);
        }

        /// <summary>
        /// A name already taken on the screen gets the first free number appended.
        /// </summary>
        ContentItem NewItem(ContentItem parent, string name, ContentItemKind kind, ScreenProperty property)
        {
            string uniqueName = name;
            for (int n = 1; itemNames.Contains(uniqueName); n++)
            {
                uniqueName = name + n;
            }
            itemNames.Add(uniqueName);
            var item = new ContentItem { Name = uniqueName, Kind = kind, Parent = parent, DataSource = property, DesignerViewModel = ScreenName };
            if (parent != null)
            {
                parent.ChildItems.Add(item);
            }
            return item;
        }

        class ModelType : ISequenceType
        {
            public ModelType(string name, IDataType elementType)
            {
                Name = name;
                ElementType = elementType;
            }

            public string Name { get; private set; }

            public IDataType ElementType { get; private set; }
        }
    }
}
