/*
 * Checks the example page, where one chart of each kind is declared in markup. The tests cover
 * each chart's embed markup and flashvars and the data and settings XML it writes. The ExamplePage
 * fixture builds one RenderedPage that xUnit shares across every test in ExamplePageTests. Each
 * test reads one chart by id through Markup, Flashvars, Data or Settings, and the expected strings
 * separate the nodes returned by Nodes with newlines.
 */
using System.Linq;
using System.Xml;
using Xunit;

namespace alvaTro.Tests
{
    public class ExamplePage
    {
        /// <summary>
        /// xUnit creates this once per test class and hands it to the constructor, so the page is
        /// set up a single time for all the tests below.
        /// </summary>
        public readonly RenderedPage Page = new RenderedPage("example", "Default.aspx");
    }

    /// <summary>
    /// The example page, as README's example command prints it: each chart written in markup, bound and rendered.
    /// </summary>
    public class ExamplePageTests : IClassFixture<ExamplePage>
    {
        private readonly RenderedPage _page;

        public ExamplePageTests(ExamplePage example)
        {
            _page = example.Page;
        }

        [Theory]
        [InlineData("Line", "/amline/amline.swf")]
        [InlineData("Column", "/amcolumn/amcolumn.swf")]
        [InlineData("Xy", "/amxy/amxy.swf")]
        [InlineData("Radar", "/amradar/amradar.swf")]
        [InlineData("Pie", "/ampie/ampie.swf")]
        public void EachChartLoadsItsMovieFromItsOwnFolder(string id, string movie)
        {
            // The movie path must appear twice, in the object's data attribute and in its movie
            // param.
            Assert.Contains("<object type=\"application/x-shockwave-flash\" data=\"" + movie + "\"", _page.Markup(id));
            Assert.Contains("<param name=\"movie\" value=\"" + movie + "\" />", _page.Markup(id));
            // The path flashvar is the movie's folder with its trailing slash: for
            // "/ampie/ampie.swf" the last slash is at index 6, so Substring(0, 7) gives "/ampie/".
            Assert.Equal(movie.Substring(0, movie.LastIndexOf('/') + 1), _page.Flashvars(id)["path"]);
        }

        [Fact]
        public void LineChartShowsSeriesEventGraphsAndGuide()
        {
            var data = _page.Data("Line");
            // Only feb's series entry carries the show and event attributes; jan and mar stay
            // bare.
            Assert.Equal("<value xid=\"jan\">January</value>\n"
                + "<value xid=\"feb\" show=\"true\" event_start=\"feb\" event_end=\"mar\" event_description=\"Winter sale\" event_color=\"#FF9900\" event_alpha=\"30\">February</value>\n"
                + "<value xid=\"mar\">March</value>", data.Nodes("/chart/series/value"));
            // The second graph has no mar value, and 95.5 keeps its fraction.
            Assert.Equal("<graph gid=\"0\"><value xid=\"jan\">120</value><value xid=\"feb\">150</value><value xid=\"mar\">90</value></graph>\n"
                + "<graph gid=\"1\"><value xid=\"jan\">80</value><value xid=\"feb\">95.5</value></graph>", data.Nodes("/chart/graphs/graph"));
            var settings = _page.Settings("Line");
            // Only settings that are set appear, so Sales has just a title while Costs adds its
            // color and a custom bullet file name.
            Assert.Equal("<graph gid=\"0\"><title>Sales</title></graph>\n"
                + "<graph gid=\"1\"><title>Costs</title><color>#CC0000</color><bullet>star.swf</bullet></graph>", settings.Nodes("/settings/graphs/graph"));
            Assert.Equal("<guide><start_value>100</start_value><title>Target</title><dashed>true</dashed></guide>", settings.Nodes("/settings/guides/guide"));
        }

        [Fact]
        public void ColumnChartShowsSeriesGraphsAndGuide()
        {
            var data = _page.Data("Column");
            Assert.Equal("<value xid=\"jan\">January</value>\n<value xid=\"feb\" bg_color=\"#EEEEEE\" bg_alpha=\"50\">February</value>", data.Nodes("/chart/series/value"));
            Assert.Equal("<graph gid=\"0\"><value xid=\"jan\">120</value><value xid=\"feb\">150</value><value xid=\"mar\">90</value></graph>\n"
                + "<graph gid=\"1\"><value xid=\"jan\">70</value><value xid=\"feb\" description=\"Rent went up\">85</value></graph>", data.Nodes("/chart/graphs/graph"));
            var settings = _page.Settings("Column");
            Assert.Equal("<graph gid=\"0\"><type>column</type><title>Sales</title></graph>\n"
                + "<graph gid=\"1\"><type>line</type><title>Costs</title><color>#0066CC</color></graph>", settings.Nodes("/settings/graphs/graph"));
            Assert.Equal("<guide><start_value>100</start_value><title>Target</title><behind>true</behind></guide>", settings.Nodes("/settings/guides/guide"));
        }

        [Fact]
        public void XyChartShowsBoundBubblesAndDates()
        {
            // The two graphs format their dates differently: the first as dates only, the second
            // with a time of 00:00:00.
            Assert.Equal("<graph gid=\"0\"><point x=\"2008-01-06\" y=\"4\" value=\"10\" /><point x=\"2008-01-08\" y=\"7\" value=\"25\" /></graph>\n"
                + "<graph gid=\"1\"><point x=\"2008-01-05 00:00:00\" y=\"12\" /><point x=\"2008-01-09 00:00:00\" y=\"17\" /></graph>", _page.Data("Xy").Nodes("/chart/graphs/graph"));
            Assert.Equal("<graph gid=\"0\"><title>Orders</title><bullet>bubble</bullet></graph>\n"
                + "<graph gid=\"1\"><title>Visits</title><color>#009900</color><bullet>round</bullet></graph>", _page.Settings("Xy").Nodes("/settings/graphs/graph"));
        }

        [Fact]
        public void RadarChartShowsAxesGraphsAndFill()
        {
            var data = _page.Data("Radar");
            // Only the power axis has a color, so it alone carries a color attribute.
            Assert.Equal("<axes><axis xid=\"speed\">Speed</axis><axis xid=\"power\" color=\"#999999\">Power</axis><axis xid=\"range\">Range</axis></axes>", data.Nodes("/chart/axes"));
            Assert.Equal("<graph gid=\"0\"><value xid=\"speed\">8</value><value xid=\"power\">5</value><value xid=\"range\">6</value></graph>\n"
                + "<graph gid=\"1\"><value xid=\"speed\">4</value><value xid=\"power\">9</value><value xid=\"range\">7</value></graph>", data.Nodes("/chart/graphs/graph"));
            var settings = _page.Settings("Radar");
            Assert.Equal("<graph gid=\"0\"><title>Model A</title></graph>\n<graph gid=\"1\"><title>Model B</title><bullet>round</bullet></graph>", settings.Nodes("/settings/graphs/graph"));
            // There is no start_value node, which matches a start value equal to the defaults that
            // RadarChartFill.GetXml compares against.
            Assert.Equal("<fill><end_value>5</end_value><color>#FFCC00</color><alpha>20</alpha></fill>", settings.Nodes("/settings/fills/fill"));
        }

        [Fact]
        public void PieChartShowsSlices()
        {
            // The pie's data arrives in the chart_data flashvar itself, and the slice attributes
            // follow the order title, url, description, pull_out.
            Assert.Equal("<pie><slice title=\"North\">45</slice><slice title=\"South\" pull_out=\"true\">30</slice>"
                + "<slice title=\"West\" url=\"west.aspx\" description=\"Two new shops\">25.5</slice></pie>", _page.Flashvars("Pie")["chart_data"]);
        }

        [Fact]
        public void PieChartShowsCommonSettingsAndTheWatermark()
        {
            var settings = _page.Settings("Pie");
            Assert.Equal("#333333", settings.SelectSingleNode("/settings/text_color").InnerText);
            Assert.Equal("<background><color>#F0F0F0</color></background>", settings.Nodes("/settings/background"));
            Assert.Equal("center", settings.SelectSingleNode("/settings/legend/align").InnerText);
            // The user labels come first and the watermark label comes last.
            Assert.Equal("<![CDATA[Sales by region]]>\n<![CDATA[2008]]>\n<![CDATA[<a href=\"http://vendor.example\" target=\"_blank\">alvaTro .NET control</a>]]>",
                settings.Nodes("/settings/labels/label/text/text()"));
            Assert.Equal("<context_menu><menu function_name=\"showTable\" title=\"Show table\" /><menu function_name=\"printReport\" title=\"Print report\" /></context_menu>",
                settings.Nodes("/settings/context_menu"));
            Assert.Equal("<export_as_image><file>/ampie/export.aspx</file></export_as_image>", settings.Nodes("/settings/export_as_image"));
            // Pins the order of the top-level settings sections; only sections with content
            // appear.
            Assert.Equal("text_color background legend labels context_menu export_as_image",
                string.Join(" ", settings.DocumentElement.ChildNodes.Cast<XmlNode>().Select(node => node.Name)));
        }
    }
}
