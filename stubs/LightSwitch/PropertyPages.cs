// Stand-in for the LightSwitch designer SDK: the property sheet and resource types that the design
// parts use.
using System;
using System.ComponentModel.Composition;
using System.Globalization;
using Microsoft.LightSwitch.Model.Storage;

namespace Microsoft.LightSwitch.Designers.PropertyPages
{
    public interface IPropertyValue
    {
        object Value { get; set; }
    }

    public interface IPropertyEntry
    {
        string PropertyName { get; }
        IPropertyValue PropertyValue { get; }
    }
}

namespace Microsoft.LightSwitch.Designers.PropertyPages.ViewModel
{
    public interface IBindablePropertyEntry
    {
        IPropertyEntry Entry { get; }
    }

    /// <summary>
    /// The designer's row for one property: the bindable entry, the entry and its value in one.
    /// </summary>
    public class PropertyEntry : IBindablePropertyEntry, IPropertyEntry, IPropertyValue
    {
        public PropertyEntry(string propertyName, object value)
        {
            PropertyName = propertyName;
            Value = value;
        }

        public IPropertyEntry Entry { get { return this; } }

        public string PropertyName { get; private set; }

        public IPropertyValue PropertyValue { get { return this; } }

        public object Value { get; set; }
    }
}

namespace Microsoft.LightSwitch.Designers.PropertyPages.UI
{
    public interface IPropertyValueEditorProvider
    {
        IPropertyValueEditor GetEditor(IPropertyEntry entry);
    }

    public interface IPropertyValueEditor
    {
        System.Windows.DataTemplate GetEditorTemplate(IPropertyEntry entry);
        object Context { get; }
    }

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class)]
    public class PropertyValueEditorTypeAttribute : Attribute
    {
        public PropertyValueEditorTypeAttribute(string editorType)
        {
            PropertyValueEditorType = editorType;
        }

        public string PropertyValueEditorType { get; private set; }
    }

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class)]
    public class PropertyValueEditorNameAttribute : Attribute
    {
        public PropertyValueEditorNameAttribute(string editorName)
        {
            PropertyValueEditorName = editorName;
        }

        public string PropertyValueEditorName { get; private set; }
    }
}

namespace Microsoft.LightSwitch.Designers.ScreenDesigner.Definition.PropertyPages
{
    using Microsoft.LightSwitch.Designers.PropertyPages;

    public interface IContentItemControlSpecificPropertyValue : IPropertyValue
    {
    }

    public interface IContentItemScreenDesignerPropertyValue<T> : IPropertyValue
    {
        ContentItem ContentItem { get; }
    }
}

namespace Microsoft.LightSwitch.BaseServices.ResourceService
{
    public interface IResourceProvider
    {
        object GetResource(string resourceId, CultureInfo cultureInfo);
    }

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class)]
    public class ResourceProviderAttribute : Attribute
    {
        public ResourceProviderAttribute(string resourceId)
        {
            ResourceId = resourceId;
        }

        public string ResourceId { get; private set; }
    }
}
