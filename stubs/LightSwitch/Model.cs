// Stand-in for the LightSwitch designer SDK: the model and storage types that the design parts use.
using System.Collections.Generic;

namespace Microsoft.LightSwitch.Model
{
    public interface IDataType
    {
        string Name { get; }
    }

    public interface ISequenceType : IDataType
    {
        IDataType ElementType { get; }
    }

    public enum ContentItemKind
    {
        Collection,
        Group,
        Details,
        List,
        HtmlContent
    }
}

namespace Microsoft.LightSwitch.Model.Storage
{
    using Microsoft.LightSwitch.Model;

    /// <summary>
    /// One node of a screen's content tree.
    /// </summary>
    public class ContentItem
    {
        public ContentItem()
        {
            ChildItems = new List<ContentItem>();
        }

        public string Name { get; internal set; }

        public string View { get; set; }

        /// <summary>
        /// The screen's view model; its ToString() gives the screen name.
        /// </summary>
        public object DesignerViewModel { get; internal set; }

        public ContentItemKind Kind { get; internal set; }

        public ContentItem Parent { get; internal set; }

        /// <summary>
        /// The screen property the item is bound to, or null.
        /// </summary>
        public ScreenProperty DataSource { get; internal set; }

        public List<ContentItem> ChildItems { get; private set; }
    }

    public class ScreenProperty
    {
        public string Name { get; set; }
    }

    public class ScreenCollectionProperty : ScreenProperty
    {
        /// <summary>
        /// The id of the collection's sequence type in the global model.
        /// </summary>
        public string PropertyType { get; set; }
    }
}
