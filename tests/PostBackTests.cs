using Xunit;

namespace alvaTro.Tests
{
    /// <summary>
    /// A chart's graphs through a postback of their page: what markup set up stays, and what the page changes now shows.
    /// It shares tests/site, and the bin that each page run copies there, with FlashvarsTests, so the two never run at once.
    /// </summary>
    [Collection("tests/site")]
    public class PostBackTests
    {
        [Fact]
        public void PostBackKeepsTheGraphsSettingsAndShowsThePagesChanges()
        {
            // Here the host renders the page as a postback, so graphs come back from view state.
            RenderedPage page = new RenderedPage("tests/site", "PostBack.aspx", true);

            // The page changed graph 0's title, while the colour set in markup stays.
            Assert.Equal("<graph gid=\"0\"><title>Changed</title><color>#CC0000</color></graph>\n<graph gid=\"1\"><title>Costs</title></graph>",
                page.Settings("Line").Nodes("/settings/graphs/graph"));
            // These values are the ones the page sets on postback.
            Assert.Equal("<value xid=\"jan\">5</value>\n<value xid=\"feb\">6</value>", page.Data("Line").Nodes("/chart/graphs/graph[@gid='0']/value"));
        }
    }
}
