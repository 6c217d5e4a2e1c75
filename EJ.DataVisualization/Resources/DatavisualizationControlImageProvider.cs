/*
 * Supplies the designer image for the data visualization control, returning a new BitmapImage
 * built from a relative PNG path in the design assembly, whatever resource id or culture is
 * passed.
 */
using System.ComponentModel.Composition;
using Microsoft.LightSwitch.BaseServices.ResourceService;
using System.Windows.Media.Imaging;
using System.Globalization;
using System;

namespace EJ.DataVisualization.Resources
{
    [ResourceProvider("EJ.DataVisualization.DatavisualizationControl")]
    [Export(typeof(IResourceProvider))]
    class DatavisualizationControlImageProvider : IResourceProvider
    {
        public object GetResource(string resourceId, CultureInfo cultureInfo)
        {
            return new System.Windows.Media.Imaging.BitmapImage(new Uri("/EJ.DataVisualization.Design;component/Resources/ControlImages/DatavisualizationControl.png", UriKind.Relative));
           
        }
    }
}
