using System;
using Microsoft.LightSwitch.Designers.PropertyPages;
using Microsoft.LightSwitch.Designers.PropertyPages.ViewModel;
using Microsoft.LightSwitch.Designers.PropertyPages.UI;
using System.ComponentModel.Composition;
using Microsoft.LightSwitch.Designers.ScreenDesigner.Definition.PropertyPages;
using System.Windows.Controls;

namespace EJ.Web.Editors
{
    /// <summary>
    /// Defines the property editor exported by this VSIX
    /// </summary>
    [Export(typeof(IPropertyValueEditorProvider))]
    [PropertyValueEditorType("System.String")]
    [PropertyValueEditorName("Syncfusion.LightSwitch:Control")]
    class EJControlProvider : IPropertyValueEditorProvider
    {
      
        #region IPropertyValueEditorProvider implementation
        /// <summary>
        /// Implements the GetEditor method of the IPropertyValueEditorProvider interface
        /// to return the property editor for the control property
        /// </summary>
        /// <param name="entry">Metadata about the property being edited</param>
        /// <returns>Property Editor used in LightSwitch designer for proper values</returns>
    
        public IPropertyValueEditor GetEditor(IPropertyEntry entry)
        {
           // A new editor per property entry; the entry itself reaches the control through its
           // DataContext.
           return new Editor();
        }

        #endregion
    }
}
