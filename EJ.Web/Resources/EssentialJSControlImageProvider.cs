/*
 * Serves the control's designer image as a BitmapImage loaded from a relative pack URI in the
 * EJ.Web.Design assembly. It ignores the requested resource id and culture and creates a new image
 * on each call.
 */
using System;
using Microsoft.LightSwitch.BaseServices.ResourceService;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Windows.Media.Imaging;

namespace EJ.Web.Resources
{
    [ResourceProvider("EJ.Web.EssentialJSControl")]
    [Export(typeof(IResourceProvider))]
    class EssentialJSControlImageProvider : IResourceProvider
    {
        public object GetResource(string resourceId, CultureInfo cultureInfo)
        {
            string imageUri = @"/EJ.Web.Design;component/Resources/ControlImages/EssentialJSControl.png";
            return new System.Windows.Media.Imaging.BitmapImage(new Uri(imageUri, UriKind.Relative));
        }
    }
}
