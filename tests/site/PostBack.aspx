<%@ Page Language="C#" %>
<%@ Register TagPrefix="alvaTro" Namespace="alvaTro" Assembly="alvaTro" %>
<script runat="server">
  // The postback changes a graph that markup set up.
  void Page_Load(object sender, EventArgs e)
  {
    if (IsPostBack)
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
