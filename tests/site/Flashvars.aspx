<%@ Page Language="C#" %>
<%@ Register TagPrefix="alvaTro" Namespace="alvaTro" Assembly="alvaTro" %>
<html>
<body>
<form id="form1" runat="server">
  <alvaTro:PieChart ID="Plain" runat="server" Width="300" Height="50%">
    <Items><alvaTro:PieChartDataItem Title="A" Value="1" /></Items>
  </alvaTro:PieChart>
  <alvaTro:PieChart ID="ExternalSettings" runat="server" ExternalSettingsFileUrl="~/settings/pie.xml" />
  <alvaTro:PieChart ID="Appended" runat="server" ExternalSettingsFileUrl="~/settings/pie.xml" AppendSettingsToExternal="true" />
  <alvaTro:PieChart ID="ExternalData" runat="server" ExternalDataFileUrl="~/data/pie.xml" />
  <alvaTro:PieChart ID="Styled" runat="server" ChartDirectory="~/charts/" BackgroundTransparent="true"
    PreloaderForeColor="#FF0000" PreloaderBackgroundColor="#000000" LoadingDataMessageText="Wait" UpgradeFlashPlayerMessage="Get Flash" />
</form>
</body>
</html>
