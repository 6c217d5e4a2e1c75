/*
 * Checks that loading each design assembly finds exactly the expected template ids, each being the
 * assembly prefix plus a template name. It also checks that every factory's template reports its
 * own id as TemplateName.
 */
using System.Linq;
using Example;
using Xunit;

namespace EJ.Design.Tests
{
    public class DiscoveryTests
    {
        [Theory]
        [InlineData("EJ.Web.Design", "EJ.Web:", new[] { "GridTemplate", "GridPagingTemplate", "GridSortingTemplate", "GridGroupingTemplate", "GridEditingTemplate", "GridFilteringTemplate", "GridExportingTemplate", "ReportViewerTemplate", "ScheduleTemplate", "ScheduleMultipleResourceTemplate" })]
        [InlineData("EJ.DataVisualization.Design", "EJ.DataVisualization:", new[] { "BulletGraphTemplate", "Chart3DTemplate", "ChartCombinationTemplate", "ChartLiveTemplate", "ChartMultipleAxesTemplate", "ChartTemplate", "MapTemplate", "RangeNavigatorNumericTemplate", "RangeNavigatorTemplate", "TreeMapTemplate" })]
        public void FindsEveryTemplateByItsId(string assemblyName, string prefix, string[] names)
        {
            var templates = TemplateCatalog.Load(assemblyName);

            // Both sides are sorted, so the order in which exports are found does not matter. A
            // missing or extra id fails the test.
            Assert.Equal(names.Select(n => prefix + n).OrderBy(id => id), templates.Keys.OrderBy(id => id));
            foreach (var template in templates)
            {
                // template.Value is the lazy export. Its Value creates the factory, which then
                // creates the template.
                Assert.Equal(template.Key, template.Value.Value.CreateScreenTemplate().TemplateName);
            }
        }
    }
}
