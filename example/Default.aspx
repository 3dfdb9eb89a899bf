<%@ Page Language="C#" %>
<%@ Register TagPrefix="alvaTro" Namespace="alvaTro" Assembly="alvaTro" %>
<script runat="server">
  // Dates can't be written in markup (X converts as a decimal there), so the page adds them in code, once: the chart keeps them through a postback.
  void Page_Load(object sender, EventArgs e)
  {
    if (IsPostBack)
      return;
    Xy.Graphs[1].Items.Add(new XyChartDataItem(new DateTime(2008, 1, 5), 12));
    Xy.Graphs[1].Items.Add(new XyChartDataItem(new DateTime(2008, 1, 9), 17));
  }
</script>
<!DOCTYPE html>
<html>
<head><title>alvaTro charts</title></head>
<body>
<form id="form1" runat="server">
  <asp:XmlDataSource ID="Sales" runat="server" XPath="sales/month">
    <Data>
      <sales>
        <month id="jan" amount="120" />
        <month id="feb" amount="150" />
        <month id="mar" amount="90" />
      </sales>
    </Data>
  </asp:XmlDataSource>
  <asp:XmlDataSource ID="Points" runat="server" XPath="points/point">
    <Data>
      <points>
        <point x="2008-01-06" y="4" size="10" />
        <point x="2008-01-08" y="7" size="25" />
      </points>
    </Data>
  </asp:XmlDataSource>

  <h2>Line</h2>
  <alvaTro:LineChart ID="Line" runat="server" Width="500" Height="300">
    <Series>
      <alvaTro:LineChartSeriesDataItem SeriesItemID="jan" Value="January" />
      <alvaTro:LineChartSeriesDataItem SeriesItemID="feb" Value="February" ForceShow="true"
        EventStartID="feb" EventEndID="mar" EventDescription="Winter sale" EventColor="#FF9900" EventAlpha="30" />
      <alvaTro:LineChartSeriesDataItem SeriesItemID="mar" Value="March" />
    </Series>
    <Graphs>
      <alvaTro:LineChartGraph Title="Sales" DataSourceID="Sales" DataSeriesItemIDField="id" DataValueField="amount" />
      <alvaTro:LineChartGraph Title="Costs" ForeColor="#CC0000" Bullet="Custom" BulletUrl="star.swf">
        <Items>
          <alvaTro:LineChartValuesDataItem SeriesItemID="jan" Value="80" />
          <alvaTro:LineChartValuesDataItem SeriesItemID="feb" Value="95.5" />
        </Items>
      </alvaTro:LineChartGraph>
    </Graphs>
    <Guides>
      <alvaTro:LineChartGuide StartValue="100" Title="Target" Dashed="true" />
    </Guides>
  </alvaTro:LineChart>

  <h2>Column</h2>
  <alvaTro:ColumnChart ID="Column" runat="server" Width="500" Height="300">
    <Series>
      <alvaTro:ColumnChartSeriesDataItem SeriesItemID="jan" Value="January" />
      <alvaTro:ColumnChartSeriesDataItem SeriesItemID="feb" Value="February" BackgroundColor="#EEEEEE" BackgroundAlpha="50" />
    </Series>
    <Graphs>
      <alvaTro:ColumnChartGraph Title="Sales" DataSourceID="Sales" DataSeriesItemIDField="id" DataValueField="amount" />
      <alvaTro:ColumnChartGraph Title="Costs" GraphType="Line" ForeColor="#0066CC">
        <Items>
          <alvaTro:ColumnChartValuesDataItem SeriesItemID="jan" Value="70" />
          <alvaTro:ColumnChartValuesDataItem SeriesItemID="feb" Value="85" Description="Rent went up" />
        </Items>
      </alvaTro:ColumnChartGraph>
    </Graphs>
    <Guides>
      <alvaTro:ColumnChartGuide StartValue="100" Title="Target" Behind="true" />
    </Guides>
  </alvaTro:ColumnChart>

  <h2>XY</h2>
  <alvaTro:XyChart ID="Xy" runat="server" Width="500" Height="300" XValueDataType="Date">
    <Graphs>
      <alvaTro:XyChartGraph Title="Orders" Bullet="Bubble" DataSourceID="Points" DataXField="x" DataYField="y" DataValueField="size" />
      <alvaTro:XyChartGraph Title="Visits" Bullet="Round" ForeColor="#009900" />
    </Graphs>
  </alvaTro:XyChart>

  <h2>Radar</h2>
  <alvaTro:RadarChart ID="Radar" runat="server" Width="400" Height="400">
    <Axes>
      <alvaTro:RadarChartAxisDataItem AxisItemID="speed" Value="Speed" />
      <alvaTro:RadarChartAxisDataItem AxisItemID="power" Value="Power" Color="#999999" />
      <alvaTro:RadarChartAxisDataItem AxisItemID="range" Value="Range" />
    </Axes>
    <Graphs>
      <alvaTro:RadarChartGraph Title="Model A">
        <Items>
          <alvaTro:RadarChartValuesDataItem AxisItemID="speed" Value="8" />
          <alvaTro:RadarChartValuesDataItem AxisItemID="power" Value="5" />
          <alvaTro:RadarChartValuesDataItem AxisItemID="range" Value="6" />
        </Items>
      </alvaTro:RadarChartGraph>
      <alvaTro:RadarChartGraph Title="Model B" Bullet="Round">
        <Items>
          <alvaTro:RadarChartValuesDataItem AxisItemID="speed" Value="4" />
          <alvaTro:RadarChartValuesDataItem AxisItemID="power" Value="9" />
          <alvaTro:RadarChartValuesDataItem AxisItemID="range" Value="7" />
        </Items>
      </alvaTro:RadarChartGraph>
    </Graphs>
    <Fills>
      <alvaTro:RadarChartFill StartValue="0" EndValue="5" Color="#FFCC00" Alpha="20" />
    </Fills>
  </alvaTro:RadarChart>

  <h2>Pie</h2>
  <alvaTro:PieChart ID="Pie" runat="server" Width="400" Height="300"
    ForeColor="#333333" BackColor="#F0F0F0" LegendAlign="Center" ExportAsImageEnabled="true">
    <Items>
      <alvaTro:PieChartDataItem Title="North" Value="45" />
      <alvaTro:PieChartDataItem Title="South" Value="30" PullOut="true" />
      <alvaTro:PieChartDataItem Title="West" Value="25.5" Url="west.aspx" Description="Two new shops" />
    </Items>
    <Labels>
      <alvaTro:ChartLabel Text="Sales by region" Left="10" Top="10" />
      <alvaTro:ChartLabel Text="2008" Left="10" Top="30" />
    </Labels>
    <ContextMenuItems>
      <alvaTro:ContextMenuItem Title="Show table" JavaScriptFunctionName="showTable" />
      <alvaTro:ContextMenuItem Title="Print report" JavaScriptFunctionName="printReport" />
    </ContextMenuItems>
  </alvaTro:PieChart>
</form>
</body>
</html>
