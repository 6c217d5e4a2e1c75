// Stand-in for the LightSwitch designer SDK: the screen template types that the design parts use.
using System;
using System.ComponentModel.Composition;
using Microsoft.LightSwitch.Model;
using Microsoft.LightSwitch.Model.Storage;

namespace Microsoft.LightSwitch.Designers.ScreenTemplates.Model
{
    public interface IScreenTemplateFactory
    {
        IScreenTemplate CreateScreenTemplate();
    }

    public interface IScreenTemplateMetadata
    {
        string Description { get; }
        string DisplayName { get; }
        Uri PreviewImage { get; }
        RootDataSourceType RootDataSource { get; }
        string ScreenNameFormat { get; }
        Uri SmallIcon { get; }
        bool SupportsChildCollections { get; }
        string TemplateName { get; }
    }

    public interface IScreenTemplate : IScreenTemplateMetadata
    {
        void Generate(IScreenTemplateHost host);
    }

    public interface IScreenTemplateHost
    {
        ScreenProperty PrimaryDataSourceProperty { get; }
        string ScreenName { get; }
        ContentItem ScreenTabPagesContentItem { get; }
        T FindGlobalModelItem<T>(string id) where T : class;
        ContentItem AddContentItem(ContentItem parent, string name, ContentItemKind kind);
        ContentItem AddContentItem(ContentItem parent, string name, ScreenProperty property);
        void SetControlPropertyValue(ContentItem item, string controlId, string propertyName, object value);
        void ExpandContentItem(ContentItem item);
        void AddScreenCodeBehind(string code);
    }

    public enum RootDataSourceType
    {
        EntityCollection,
        Collection,
        GlobalOrLocalCollectionProperty
    }

    public enum ScreenEditMode
    {
        Readonly,
        Edit,
        SingleRecord,
        ViewDataOnly
    }

    /// <summary>
    /// Export metadata of a template factory: the template id, and the edit mode when one is given.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class)]
    public class TemplateAttribute : Attribute
    {
        public TemplateAttribute(string id)
        {
            Id = id;
        }

        public TemplateAttribute(string id, ScreenEditMode screenEditMode)
            : this(id)
        {
            ScreenEditMode = screenEditMode;
        }

        public string Id { get; private set; }

        public ScreenEditMode? ScreenEditMode { get; private set; }
    }
}

namespace Microsoft.LightSwitch.DesignTime
{
    /// <summary>
    /// Export metadata naming the client platform that a template is offered for.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class)]
    public class TargetPlatformAttribute : Attribute
    {
        public TargetPlatformAttribute(string platform)
        {
            Platform = platform;
        }

        public string Platform { get; private set; }
    }
}
