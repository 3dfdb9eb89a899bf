/*
 * Checks how XyChart writes points: duration x values in the chosen input unit, the optional value
 * attribute from binding, and every point property after a view-state round trip.
 */
using System;
using System.Drawing;
using Xunit;

namespace alvaTro.Tests
{
    public class XyChartTests
    {
        /// <summary>
        /// The same 90-second duration is written as 90 in seconds and as 1.5 (90 / 60) in minutes.
        /// </summary>
        [Theory]
        [InlineData("ss", "90")]
        [InlineData("mm", "1.5")]
        public void DurationsComeOutWholeInTheInputUnit(string durationInputFormat, string x)
        {
            XyChart chart = new XyChart { XValueDataType = XyChartValueDataTypes.Duration, DurationInputFormat = durationInputFormat };
            chart.Graphs.Add(new XyChartGraph());
            chart.Graphs[0].Items.Add(new XyChartDataItem(TimeSpan.FromSeconds(90), 1m));

            Assert.Equal("<chart><graphs><graph gid=\"0\"><point x=\"" + x + "\" y=\"1\" /></graph></graphs></chart>", chart.GetDataXml());
        }

        [Fact]
        public void GraphBindsValuesOnlyWhenItsValueFieldIsSet()
        {
            // No value field is set, so binding fills x and y but leaves Value null.
            XyChartGraph graph = new XyChartGraph { DataSource = new[] { new { x = 1, y = 2, size = 3 } }, DataXField = "x", DataYField = "y" };
            graph.DataBind();
            Assert.Null(graph.Items[0].Value);

            // Binding again after setting the value field still yields a single point, now with
            // value 3.
            graph.DataValueField = "size";
            graph.DataBind();
            // The graph is rendered directly into a fresh document with gid 0 and both axes as
            // numbers.
            Assert.Equal("<graph gid=\"0\"><point x=\"1\" y=\"2\" value=\"3\" /></graph>",
                graph.GetDataXml(new System.Xml.XmlDocument(), null, "0", false, XyChartValueDataTypes.Number, XyChartValueDataTypes.Number, "ss").OuterXml);
        }

        [Fact]
        public void ViewStateKeepsEveryPointProperty()
        {
            XyChart chart = new XyChart { XValueDataType = XyChartValueDataTypes.Date };
            chart.Graphs.Add(new XyChartGraph { Title = "Sales" });
            // The arguments are the date x, y 2.5, value 7, a Custom bullet star.swf of size 12,
            // colour Red, alpha 50, url a.aspx, and the description Note, which is written as
            // CDATA.
            chart.Graphs[0].Items.Add(new XyChartDataItem(new DateTime(2008, 1, 5), 2.5m, 7m, XyChartBulletTypes.Custom, "star.swf", 12, Color.Red, 50, "a.aspx", "Note"));

            XyChart loaded = State.RoundTrip(chart);
            // Set on the loaded chart before rendering, so the date x value is written in
            // yyyy-MM-dd HH:mm:ss form.
            loaded.XValueDataType = XyChartValueDataTypes.Date;
            Assert.Equal("<chart><graphs><graph gid=\"0\"><point x=\"2008-01-05 00:00:00\" y=\"2.5\" value=\"7\" bullet=\"star.swf\" bullet_color=\"#FF0000\" bullet_size=\"12\" bullet_alpha=\"50\" url=\"a.aspx\"><![CDATA[Note]]></point></graph></graphs></chart>",
                loaded.GetDataXml());
            Assert.Contains("<title>Sales</title>", loaded.GetSettingsXml());
        }
    }
}
