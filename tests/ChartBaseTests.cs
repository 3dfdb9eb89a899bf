/*
 * Checks how every chart builds its settings and data XML. A settings section is written only when
 * it has child nodes, labels can move from the settings into the data, and chart-specific sections
 * come after the shared ones. Labels, context menu items and gradient colors survive view state.
 */
using Xunit;

namespace alvaTro.Tests
{
    /// <summary>
    /// How ChartBase composes the settings and data of every chart.
    /// </summary>
    public class ChartBaseTests
    {
        /// <summary>
        /// The label that ends every labels list in these tests; a chart with no labels of its own
        /// still writes it, so the labels section appears even on a new pie.
        /// </summary>
        private const string Watermark = "<label><x>0</x><y>0</y><align>left</align><text_size>10</text_size>"
            + "<text><![CDATA[<a href=\"http://vendor.example\" target=\"_blank\">alvaTro .NET control</a>]]></text></label>";

        [Fact]
        public void SectionsStandOnlyWhenTheyHaveNodes()
        {
            // A new pie writes only the legend defaults, border alpha 20 and margins 5, plus the
            // labels section holding the watermark.
            PieChart pie = new PieChart();
            Assert.Equal("<settings><legend><border_alpha>20</border_alpha><margins>5</margins></legend><labels>" + Watermark + "</labels></settings>",
                pie.GetSettingsXml());

            pie.ErrorMessagesEnabled = false;
            pie.NoDataErrorMessage = "Nothing yet";
            pie.ShowZoomContextMenu = true;
            // Each changed property adds its own section after labels, in the order context menu,
            // error messages, strings, even though the properties were set in the opposite order.
            Assert.Equal("<settings><legend><border_alpha>20</border_alpha><margins>5</margins></legend><labels>" + Watermark + "</labels>"
                + "<context_menu><default_items><zoom>true</zoom></default_items></context_menu>"
                + "<error_messages><enabled>false</enabled></error_messages>"
                + "<strings><no_data>Nothing yet</no_data></strings></settings>", pie.GetSettingsXml());
        }

        [Fact]
        public void LabelsInDataMoveTheLabelsIntoTheData()
        {
            PieChart pie = new PieChart { LabelsInData = true };
            pie.Labels.Add(new ChartLabel("Total", 5, 5));
            pie.Items.Add(new PieChartDataItem("A", 1m));

            // With LabelsInData set, the labels leave the settings and are written after the
            // slices inside the data, with the user label before the watermark.
            Assert.DoesNotContain("<labels>", pie.GetSettingsXml());
            Assert.Equal("<pie><slice title=\"A\">1</slice><labels><label><x>5</x><y>5</y><text><![CDATA[Total]]></text></label>" + Watermark + "</labels></pie>",
                pie.GetDataXml());
        }

        [Fact]
        public void ChartsOwnNodesFollowTheCommonOnes()
        {
            XyChart xy = new XyChart { BackColor = System.Drawing.Color.Red };
            xy.Graphs.Add(new XyChartGraph { Title = "A" });

            Assert.EndsWith("<background><color>#FF0000</color></background><legend><border_alpha>20</border_alpha><margins>5</margins></legend><labels>" + Watermark + "</labels>"
                + "<graphs><graph gid=\"0\"><title>A</title></graph></graphs></settings>", xy.GetSettingsXml());
        }

        [Fact]
        public void ViewStateKeepsLabelsContextMenuAndGradientColors()
        {
            PieChart pie = new PieChart();
            pie.Labels.Add(new ChartLabel("Total", 5, true, 5, false, false, 80, LabelAlignments.Left, System.Drawing.Color.Empty, null));
            pie.ContextMenuItems.Add(new ContextMenuItem("Reload", "reload"));
            pie.LegendGradientColors.Add(System.Drawing.Color.Red);
            pie.BackgroundGradientColors.Add(System.Drawing.Color.Blue);
            pie.ErrorMessagesBackgroundGradientColors.Add(System.Drawing.Color.Lime);

            // Comparing the whole settings XML with that of the chart State.RoundTrip returns
            // covers every collection added above in one assertion.
            Assert.Equal(pie.GetSettingsXml(), State.RoundTrip(pie).GetSettingsXml());
        }
    }
}
