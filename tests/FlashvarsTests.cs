/*
 * Checks the flashvars and Flash object markup that the startup scripts of Flashvars.aspx write
 * for several charts. The page is rendered once through the example's host and shared by every
 * test. Each test picks one chart by its div id and reads either the decoded flashvars dictionary
 * or the unescaped markup. The "tests/site" collection keeps these tests from running alongside
 * PostBackTests, which renders into the same site.
 */
using Xunit;

namespace alvaTro.Tests
{
    public class FlashvarsPage
    {
        /// <summary>
        /// Built once as a class fixture. It copies example/bin into tests/site/bin and captures
        /// Host.exe's output, so the tests read one shared HTML string.
        /// </summary>
        public readonly RenderedPage Page = new RenderedPage("tests/site", "Flashvars.aspx");
    }

    /// <summary>
    /// The Flash markup and flashvars of a chart, in each of their branches.
    /// </summary>
    [Collection("tests/site")]
    public class FlashvarsTests : IClassFixture<FlashvarsPage>
    {
        private readonly RenderedPage _page;

        public FlashvarsTests(FlashvarsPage flashvars)
        {
            _page = flashvars.Page;
        }

        [Fact]
        public void ByDefaultSettingsAndDataGoInline()
        {
            var vars = _page.Flashvars("Plain");
            // Keys is compared as an ordered sequence. This checks both which default variables
            // appear and the order in which Flashvars added them from the attribute.
            Assert.Equal(new[] { "path", "chart_settings", "chart_data", "preloader_color", "loading_data", "loading_settings" }, vars.Keys);
            Assert.Equal("/ampie/", vars["path"]);
            Assert.StartsWith("<settings>", vars["chart_settings"]);
            // Flashvars HTML-decodes the attribute and URL-decodes each value, so the expected
            // data is plain XML.
            Assert.Equal("<pie><slice title=\"A\">1</slice></pie>", vars["chart_data"]);
            Assert.Equal("#999999", vars["preloader_color"]);
            Assert.Equal("LOADING DATA", vars["loading_data"]);
            Assert.Equal("LOADING SETTINGS", vars["loading_settings"]);
            string markup = _page.Markup("Plain");
            // The object's data URL is the path variable followed by ampie.swf. Width and height
            // appear as attributes only when the chart sets them.
            Assert.StartsWith("<object type=\"application/x-shockwave-flash\" data=\"/ampie/ampie.swf\" width=\"300\" height=\"50%\">", markup);
            Assert.Contains("<param name=\"bgcolor\" value=\"#FFFFFF\" />", markup);
            // No wmode parameter at all by default; only a transparent chart such as Styled adds
            // one.
            Assert.DoesNotContain("wmode", markup);
            Assert.EndsWith("<strong>You need to upgrade your Flash Player</strong></object>", markup);
        }

        [Fact]
        public void ExternalSettingsFileReplacesInlineSettings()
        {
            var vars = _page.Flashvars("ExternalSettings");
            Assert.Equal("/settings/pie.xml", vars["settings_file"]);
            // An external settings file drops inline settings under both names, while the data
            // below stays inline.
            Assert.False(vars.ContainsKey("chart_settings"));
            Assert.False(vars.ContainsKey("additional_chart_settings"));
            Assert.True(vars.ContainsKey("chart_data"));
        }

        [Fact]
        public void AppendedSettingsGoBesideTheExternalFile()
        {
            var vars = _page.Flashvars("Appended");
            // With appended settings the inline XML moves to additional_chart_settings, next to
            // the file reference.
            Assert.Equal("/settings/pie.xml", vars["settings_file"]);
            Assert.StartsWith("<settings>", vars["additional_chart_settings"]);
            Assert.False(vars.ContainsKey("chart_settings"));
        }

        [Fact]
        public void ExternalDataFileReplacesInlineData()
        {
            var vars = _page.Flashvars("ExternalData");
            Assert.Equal("/data/pie.xml", vars["data_file"]);
            Assert.False(vars.ContainsKey("chart_data"));
            Assert.True(vars.ContainsKey("chart_settings"));
        }

        [Fact]
        public void StyledChartCarriesItsDirectoryColoursAndMessages()
        {
            var vars = _page.Flashvars("Styled");
            Assert.Equal("/charts/", vars["path"]);
            Assert.Equal("#FF0000", vars["preloader_color"]);
            Assert.Equal("Wait", vars["loading_data"]);
            string markup = _page.Markup("Styled");
            // This chart sets no size, so the object tag closes right after its data attribute.
            Assert.StartsWith("<object type=\"application/x-shockwave-flash\" data=\"/charts/ampie.swf\">", markup);
            // Matching the whole run pins the order: bgcolor, then wmode, then the fallback text.
            Assert.Contains("<param name=\"bgcolor\" value=\"#000000\" /><param name=\"wmode\" value=\"transparent\" />Get Flash</object>", markup);
            // The same fallback text is the div's own content in the page, before the script
            // replaces it.
            Assert.Contains("<div id=\"Styled\">Get Flash</div>", _page.Html);
        }
    }
}
