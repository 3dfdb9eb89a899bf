/*
 * Checks that RadarChart builds axes from its data source. It also checks that axis styling,
 * graphs and graph values survive a view-state round trip into a new chart.
 */
using System.Drawing;
using Xunit;

namespace alvaTro.Tests
{
    public class RadarChartTests
    {
        [Fact]
        public void AxesBindFromTheChartsDataSource()
        {
            // The axis ID field supplies each axis xid and the value field supplies its text.
            RadarChart chart = new RadarChart { DataSource = new[] { new { id = "speed", name = "Speed" } }, DataAxisItemIDField = "id", DataAxisValueField = "name" };
            chart.DataBind();
            Assert.Equal("<chart><axes><axis xid=\"speed\">Speed</axis></axes><graphs /></chart>", chart.GetDataXml());
        }

        [Fact]
        public void ViewStateKeepsAxesAndGraphItems()
        {
            RadarChart chart = new RadarChart();
            // Traced to the expected axis: width 2, colour Red as #FF0000, alpha 50, fill colour
            // Blue as #0000FF, fill alpha 20.
            chart.Axes.Add(new RadarChartAxisDataItem("speed", "Speed", 2, Color.Red, 50, Color.Blue, 20));
            chart.Graphs.Add(new RadarChartGraph { Title = "Sales" });
            // A value given only an xid and a number is written with no other attributes.
            chart.Graphs[0].Items.Add(new RadarChartValuesDataItem("speed", 8m));

            RadarChart loaded = State.RoundTrip(chart);
            Assert.Equal("<chart><axes><axis xid=\"speed\" width=\"2\" color=\"#FF0000\" alpha=\"50\" fill_color=\"#0000FF\" fill_alpha=\"20\">Speed</axis></axes>"
                + "<graphs><graph gid=\"0\"><value xid=\"speed\">8</value></graph></graphs></chart>", loaded.GetDataXml());
            // The graph title comes back in the settings XML.
            Assert.Contains("<title>Sales</title>", loaded.GetSettingsXml());
        }
    }
}
