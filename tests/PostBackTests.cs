using Xunit;

namespace alvaTro.Tests
{
    /// <summary>
    /// A chart through a postback of its page: what the page set up before stays, and what it changes now shows.
    /// It shares tests/site, and the bin that each page run copies there, with FlashvarsTests, so the two never run at once.
    /// </summary>
    [Collection("tests/site")]
    public class PostBackTests
    {
        [Fact]
        public void PostBackKeepsWhatThePageSetAndShowsWhatItChanges()
        {
            RenderedPage page = new RenderedPage("tests/site", "PostBack.aspx", true);

            Assert.Equal("<graph gid=\"0\"><title>Changed</title><color>#CC0000</color></graph>\n<graph gid=\"1\"><title>Costs</title></graph>",
                page.Settings("Line").Nodes("/settings/graphs/graph"));
            Assert.Equal("<menu function_name=\"reload\" title=\"Reload\" />", page.Settings("Line").Nodes("/settings/context_menu/menu"));
            Assert.Equal("<color>#FF0000</color>", page.Settings("Line").Nodes("/settings/legend/color"));
            Assert.Equal("<x>!5</x>\n<y>7</y>\n<rotate>true</rotate>", page.Settings("Line").Nodes("/settings/labels/label[1]/*[self::x or self::y or self::rotate]"));
            Assert.Equal("<value xid=\"jan\">5</value>\n<value xid=\"feb\">6</value>", page.Data("Line").Nodes("/chart/graphs/graph[@gid='0']/value"));
        }
    }
}
