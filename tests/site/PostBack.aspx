<%@ Page Language="C#" %>
<%@ Register TagPrefix="alvaTro" Namespace="alvaTro" Assembly="alvaTro" %>
<script runat="server">
  // The first load sets the chart up in code; the postback changes it.
  void Page_Load(object sender, EventArgs e)
  {
    if (!IsPostBack)
    {
      Line.ContextMenuItems.Add(new ContextMenuItem("Reload", "reload"));
      Line.LegendGradientColors.Add(System.Drawing.Color.Red);
      Line.Labels.Add(new ChartLabel("Total", 5, true, 7, false, true, 80, LabelAlignments.Left, System.Drawing.Color.Empty, null));
    }
    else
    {
      Line.Graphs[0].Title = "Changed";
      Line.Graphs[0].Items.Add(new LineChartValuesDataItem("feb", 6m));
    }
  }
</script>
<html>
<body>
<form id="form1" runat="server">
  <alvaTro:LineChart ID="Line" runat="server">
    <Graphs>
      <alvaTro:LineChartGraph Title="Sales" ForeColor="#CC0000">
        <Items><alvaTro:LineChartValuesDataItem SeriesItemID="jan" Value="5" /></Items>
      </alvaTro:LineChartGraph>
      <alvaTro:LineChartGraph Title="Costs" />
    </Graphs>
  </alvaTro:LineChart>
</form>
</body>
</html>
