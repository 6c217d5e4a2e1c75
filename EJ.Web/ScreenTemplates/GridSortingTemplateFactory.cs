/*
 * Exports, through MEF, a MobileWeb factory for GridSortingTemplate, registered under that
 * template's TemplateId with ScreenEditMode.Readonly.
 */
using System.Windows;
using System.ComponentModel.Composition;
using Microsoft.LightSwitch;
using Microsoft.LightSwitch.Designers.ScreenTemplates.Model;
using Microsoft.LightSwitch.DesignTime;

namespace EJ.Web.ScreenTemplates
{
    /// <summary>
    /// Factory for the Grid Screen Template.
    /// </summary>
    [TargetPlatform("MobileWeb")]
    [Export(typeof(IScreenTemplateFactory))]
    [Template(GridSortingTemplate.TemplateId, ScreenEditMode.Readonly)]
    class GridSortingTemplateFactory : IScreenTemplateFactory
    {
        #region IScreenTemplateFactory Members

        /// <summary>
        /// Explicitly implemented, so only code holding an IScreenTemplateFactory reference can
        /// call it.
        /// </summary>
        IScreenTemplate IScreenTemplateFactory.CreateScreenTemplate()
        {
            // Returns a new template on each call.
            return new GridSortingTemplate();
        }

        #endregion
    }
}
