/*
 * Checks that LineChart builds its data XML from bound series. It also checks that series with
 * event attributes, graphs and graph values survive a LosFormatter view-state round trip into a
 * new chart.
 */
using System.Drawing;
using Xunit;

namespace alvaTro.Tests
{
    public class LineChartTests
    {
        [Fact]
        public void SeriesBindFromTheChartsDataSource()
        {
            // The item ID field becomes each series value's xid and the value field becomes its
            // text. With no graphs added, the output holds an empty graphs element.
            LineChart chart = new LineChart { DataSource = new[] { new { id = "jan", name = "January" } }, DataSeriesItemIDField = "id", DataSeriesValueField = "name" };
            chart.DataBind();
            Assert.Equal("<chart><series><value xid=\"jan\">January</value></series><graphs /></chart>", chart.GetDataXml());
        }

        [Fact]
        public void ViewStateKeepsSeriesEventsAndGraphItems()
        {
            LineChart chart = new LineChart();
            // Traced through the expected XML: show true, event from jan to feb, text colour Blue
            // as #0000FF, description Sale, event colour Red as #FF0000, alpha 30.
            chart.Series.Add(new LineChartSeriesDataItem("jan", "January", true, "jan", "feb", Color.Blue, "Sale", Color.Red, 30));
            chart.Graphs.Add(new LineChartGraph { Title = "Sales" });
            // A Custom bullet is written as the file name star.swf, and Green comes out as
            // #008000.
            chart.Graphs[0].Items.Add(new LineChartValuesDataItem("jan", 7m, "a.aspx", LineChartBulletTypes.Custom, "Seven", Color.Green, 9, "star.swf"));

            // Everything asserted below has to come from the saved state, because the loaded chart
            // is new.
            LineChart loaded = State.RoundTrip(chart);
            Assert.Equal("<chart><series><value xid=\"jan\" show=\"true\" event_start=\"jan\" event_end=\"feb\" event_text_color=\"#0000FF\" event_description=\"Sale\" event_color=\"#FF0000\" event_alpha=\"30\">January</value></series>"
                + "<graphs><graph gid=\"0\"><value xid=\"jan\" url=\"a.aspx\" bullet=\"star.swf\" bullet_color=\"#008000\" bullet_size=\"9\" description=\"Seven\">7</value></graph></graphs></chart>",
                loaded.GetDataXml());
            // A graph's title goes into the settings XML, not the data XML.
            Assert.Contains("<title>Sales</title>", loaded.GetSettingsXml());
        }
    }
}
