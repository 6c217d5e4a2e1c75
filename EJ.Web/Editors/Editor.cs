/*
 * Supplies the property editor's template by parsing a XAML DataTemplate that holds a single
 * EJWebControl. The ctl prefix maps to the EJ.Web.Editors namespace in the EJ.Web.Design assembly,
 * so that control must be built into that assembly. Each call parses a new template, and Context
 * is always null.
 */
using Microsoft.LightSwitch.Designers.PropertyPages;
using Microsoft.LightSwitch.Designers.PropertyPages.ViewModel;
using Microsoft.LightSwitch.Designers.PropertyPages.UI;
using System.Windows;
using System.ComponentModel.Composition;
using EnvDTE;
using System.Windows.Controls;

namespace EJ.Web.Editors
{
    class Editor : IPropertyValueEditor
    {
        #region IPropertyValueEditor implementation
        private const string ControlTemplate = @"<DataTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"" xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"" xmlns:ctl=""clr-namespace:EJ.Web.Editors;assembly=EJ.Web.Design""> <ctl:EJWebControl/></DataTemplate>";
        
        public DataTemplate GetEditorTemplate(IPropertyEntry entry)
        {
            
            return System.Windows.Markup.XamlReader.Parse(ControlTemplate) as DataTemplate;
        }

        public object Context
        {
            get { return null; }
        }


        #endregion
    }
}
