/*
 * Checks that PieChart turns bound rows into slices and that slices, with all their attributes,
 * survive a view-state round trip.
 */
using Xunit;

namespace alvaTro.Tests
{
    public class PieChartTests
    {
        [Fact]
        public void SlicesBindFromTheChartsDataSource()
        {
            PieChart pie = new PieChart { DataSource = new[] { new { region = "North", sales = 4.5m } }, DataTitleField = "region", DataValueField = "sales" };
            pie.DataBind();
            // The decimal 4.5 is written as 4.5.
            Assert.Equal("<pie><slice title=\"North\">4.5</slice></pie>", pie.GetDataXml());
        }

        [Fact]
        public void ViewStateKeepsTheSlices()
        {
            PieChart pie = new PieChart();
            // The arguments map to url, description, alpha 80 and pull_out true in the expected
            // slice.
            pie.Items.Add(new PieChartDataItem("North", 4.5m, "north.aspx", "Best", 80, true));

            Assert.Equal("<pie><slice title=\"North\" url=\"north.aspx\" description=\"Best\" alpha=\"80\" pull_out=\"true\">4.5</slice></pie>",
                State.RoundTrip(pie).GetDataXml());
        }
    }
}
