/*
 * Exports, through MEF, a MobileWeb factory for ScheduleTemplate, registered by that template's
 * TemplateId without a ScreenEditMode argument.
 */
using System.Windows;
using System.ComponentModel.Composition;
using Microsoft.LightSwitch;
using Microsoft.LightSwitch.Designers.ScreenTemplates.Model;
using Microsoft.LightSwitch.DesignTime;

namespace EJ.Web.ScreenTemplates
{
    /// <summary>
    /// Factory for the Schedule Screen Template.
    /// </summary>
    [TargetPlatform("MobileWeb")]
    [Export(typeof(IScreenTemplateFactory))]
    [Template(ScheduleTemplate.TemplateId)]
    class ScheduleTemplateFactory : IScreenTemplateFactory
    {
        #region IScreenTemplateFactory Members

        /// <summary>
        /// Explicit implementation, reachable only through the IScreenTemplateFactory interface.
        /// </summary>
        IScreenTemplate IScreenTemplateFactory.CreateScreenTemplate()
        {
            // Returns a new, field-less template on each call.
            return new ScheduleTemplate();
        }

        #endregion
    }
}
