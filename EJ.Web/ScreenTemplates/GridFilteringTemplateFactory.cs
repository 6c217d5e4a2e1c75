/*
 * Exposes GridFilteringTemplate to the designer through MEF for the MobileWeb platform in edit
 * mode. Each CreateScreenTemplate call returns a new template.
 */
using Microsoft.LightSwitch.Designers.ScreenTemplates.Model;
using System.ComponentModel.Composition;
using Microsoft.LightSwitch.DesignTime;

namespace EJ.Web.ScreenTemplates
{
    [Export(typeof(IScreenTemplateFactory))]                                     
    [TargetPlatform("MobileWeb")]
    [Template(GridFilteringTemplate.TemplateId, ScreenEditMode.Edit)]

    class GridFilteringTemplateFactory : IScreenTemplateFactory
    {
        IScreenTemplate IScreenTemplateFactory.CreateScreenTemplate()
        {
            return new GridFilteringTemplate();
        }
    }
}
