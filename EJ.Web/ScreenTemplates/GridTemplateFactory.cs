/*
 * Exports, through MEF, a MobileWeb factory for GridTemplate; changing GridTemplate.TemplateId
 * also changes the id this factory is registered under, because the attribute reads the constant.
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
    [Template(GridTemplate.TemplateId, ScreenEditMode.Readonly)]
    class GridTemplateFactory : IScreenTemplateFactory
    {
        #region IScreenTemplateFactory Members

        IScreenTemplate IScreenTemplateFactory.CreateScreenTemplate()
        {
            // Each call yields a new, field-less GridTemplate.
            return new GridTemplate();
        }

        #endregion
    }
}
