/*
 * Exports, through MEF, a MobileWeb factory for ScheduleMultipleResourceTemplate; unlike the grid
 * and report factories, its Template attribute passes only the id and no ScreenEditMode.
 */
using System.Windows;
using System.ComponentModel.Composition;
using Microsoft.LightSwitch;
using Microsoft.LightSwitch.Designers.ScreenTemplates.Model;
using Microsoft.LightSwitch.DesignTime;

namespace EJ.Web.ScreenTemplates
{
    /// <summary>
    /// Factory for the Schedule Multiple Resource Screen Template.
    /// </summary>
    [TargetPlatform("MobileWeb")]
    [Export(typeof(IScreenTemplateFactory))]
    [Template(ScheduleMultipleResourceTemplate.TemplateId)]
    class ScheduleMultipleResourceTemplateFactory : IScreenTemplateFactory
    {
        #region IScreenTemplateFactory Members

        IScreenTemplate IScreenTemplateFactory.CreateScreenTemplate()
        {
            // New instance per call; its Generate adds nothing when the host has no primary data
            // source.
            return new ScheduleMultipleResourceTemplate();
        }

        #endregion
    }
}
