/*
 * Exposes GridEditingTemplate to the designer through MEF for the MobileWeb platform in edit mode.
 * Each CreateScreenTemplate call returns a new template.
 */
using Microsoft.LightSwitch.Designers.ScreenTemplates.Model;
using System.ComponentModel.Composition;
using Microsoft.LightSwitch.DesignTime;

namespace EJ.Web.ScreenTemplates
{
    [Export(typeof(IScreenTemplateFactory))]                                     
    [TargetPlatform("MobileWeb")]
    [Template(GridEditingTemplate.TemplateId, ScreenEditMode.Edit)]

    class GridEditingTemplateFactory : IScreenTemplateFactory
    {
        IScreenTemplate IScreenTemplateFactory.CreateScreenTemplate()
        {
            return new GridEditingTemplate();
        }
    }
}
