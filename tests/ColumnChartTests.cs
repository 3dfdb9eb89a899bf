/*
 * Checks how a column chart binds series and graph values from data sources, where graph settings
 * go when GraphSettingsInData is set, and that series and graph items survive view state.
 */
using Xunit;

namespace alvaTro.Tests
{
    public class ColumnChartTests
    {
        /// <summary>
        /// Anonymous objects; the bound field names "id" and "name" are their property names.
        /// </summary>
        private static readonly object[] Months = { new { id = "jan", name = "January" }, new { id = "feb", name = "February" } };

        [Fact]
        public void SeriesBindFromTheChartsDataSourceOnlyWhenBothFieldsAreSet()
        {
            ColumnChart chart = new ColumnChart { DataSource = Months, DataSeriesItemIDField = "id" };
            chart.Series.Add(new ColumnChartSeriesDataItem("x", "X"));
            // With only the id field set, DataBind leaves the hand-added series item in place.
            chart.DataBind();
            Assert.Equal("<chart><series><value xid=\"x\">X</value></series><graphs /></chart>", chart.GetDataXml());

            chart.DataSeriesValueField = "name";
            // Once both fields are set, binding replaces the hand-added item with one value per
            // source row, in source order.
            chart.DataBind();
            Assert.Equal("<chart><series><value xid=\"jan\">January</value><value xid=\"feb\">February</value></series><graphs /></chart>", chart.GetDataXml());
        }

        [Fact]
        public void GraphSettingsInDataStandAsAttributesOfTheDataGraphUnlessTheGraphSaysNo()
        {
            ColumnChart chart = new ColumnChart { GraphSettingsInData = true };
            chart.Graphs.Add(new ColumnChartGraph { Title = "Sales" });
            chart.Graphs.Add(new ColumnChartGraph { Title = "Costs", GraphSettingsInData = false });
            chart.Graphs[0].Items.Add(new ColumnChartValuesDataItem("jan", 5m));

            // The first graph carries its type and title as attributes of its data graph. The
            // second graph opts out and, having no items, is written as an empty graph element
            // that keeps only its gid.
            Assert.Equal("<chart><series /><graphs><graph gid=\"0\" type=\"column\" title=\"Sales\"><value xid=\"jan\">5</value></graph><graph gid=\"1\" /></graphs></chart>",
                chart.GetDataXml());
        }

        [Fact]
        public void GraphBindsStartAndBulletSizeOfAnyNumberTypeAndSkipsMissingValues()
        {
            ColumnChartGraph graph = new ColumnChartGraph
            {
                DataSource = new object[]
                {
                    new { id = "jan", v = 5, start = (object)2, size = (object)7L, bullet = "Round" },
                    new { id = "feb", v = 6, start = (object)System.DBNull.Value, size = (object)System.DBNull.Value, bullet = "" }
                },
                DataSeriesItemIDField = "id", DataValueField = "v", DataStartValueField = "start", DataBulletSizeField = "size", DataBulletField = "bullet"
            };
            graph.DataBind();
            ColumnChart chart = new ColumnChart();
            chart.Graphs.Add(graph);

            // For jan, the int start 2 and the long size 7 are both written, and the bullet
            // "Round" becomes "round". For feb, the DBNull fields and the empty bullet leave no
            // attributes at all.
            Assert.Equal("<chart><series /><graphs><graph gid=\"0\"><value xid=\"jan\" start=\"2\" bullet=\"round\" bullet_size=\"7\">5</value>"
                + "<value xid=\"feb\">6</value></graph></graphs></chart>", chart.GetDataXml());
        }

        [Fact]
        public void ViewStateKeepsSeriesAndGraphItems()
        {
            ColumnChart chart = new ColumnChart();
            chart.Series.Add(new ColumnChartSeriesDataItem("jan", "January", System.Drawing.Color.Red, 40));
            chart.Graphs.Add(new ColumnChartGraph { Title = "Sales", ForeColor = System.Drawing.Color.Red });
            chart.Graphs[0].Items.Add(new ColumnChartValuesDataItem("jan", 5.5m));

            ColumnChart loaded = State.RoundTrip(chart);
            // Color.Red comes back as hex #FF0000 with alpha 40, and 5.5 keeps its fraction.
            Assert.Equal("<chart><series><value xid=\"jan\" bg_color=\"#FF0000\" bg_alpha=\"40\">January</value></series>"
                + "<graphs><graph gid=\"0\"><value xid=\"jan\">5.5</value></graph></graphs></chart>", loaded.GetDataXml());
            // The graph's title and color come back too, but in the settings XML rather than in
            // the data.
            Assert.Contains("<title>Sales</title><color>#FF0000</color>", loaded.GetSettingsXml());
        }
    }
}
