/*
 * Renders an XY chart: it gives ChartBase the movie name "amxy", a graphs section for the settings
 * XML and a chart element for the data XML, all built from its Graphs collection. Simple options
 * live in the control's ViewState and fall back to fixed defaults when unset. The graphs travel in
 * the same view state as the second half of a Pair, so saving and loading must keep that order.
 * The graphs are also added as child controls, with their own view state turned off so only the
 * chart's copy is restored.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Xml;

namespace alvaTro
{
  /// <summary>
  /// XY (scatter and bubble) chart
  /// </summary>
  [Designer(typeof(XyChartDesigner))]
  public class XyChart : ChartBase
  {
    #region Graphs
    private XyChartGraphCollection _graphs;

    [Category("Data")]
    [Description("Graphs of the chart")]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public XyChartGraphCollection Graphs
    {
      get
      {
        if (_graphs == null)
        {
          // Created on first use; if tracking has already begun, the new collection must track
          // too, or changes made to it later in the request would be missing from the saved state.
          _graphs = new XyChartGraphCollection();
          if (IsTrackingViewState)
            _graphs.TrackViewState();
        }
        return _graphs;
      }
    }
    #endregion

    #region GraphSettingsInData
    [Category("Data")]
    [DefaultValue(false)]
    [Description("If set to true graph settings will be included along with data")]
    public bool GraphSettingsInData
    {
      get
      {
        // An unset entry reads as null and falls back to false; the other ViewState-backed
        // properties below follow the same pattern with their own defaults.
        return (bool?)ViewState["GraphSettingsInData"] ?? false;
      }
      set
      {
        ViewState["GraphSettingsInData"] = value;
      }
    }
    #endregion

    #region XValueDataType
    [Category("Data")]
    [DefaultValue(XyChartValueDataTypes.Number)]
    [Description("Data type of the x values (Number, Date or Duration)")]
    public XyChartValueDataTypes XValueDataType
    {
      get
      {
        return (XyChartValueDataTypes?)ViewState["XValueDataType"] ?? XyChartValueDataTypes.Number;
      }
      set
      {
        ViewState["XValueDataType"] = value;
      }
    }
    #endregion

    #region YValueDataType
    [Category("Data")]
    [DefaultValue(XyChartValueDataTypes.Number)]
    [Description("Data type of the y values (Number, Date or Duration)")]
    public XyChartValueDataTypes YValueDataType
    {
      get
      {
        return (XyChartValueDataTypes?)ViewState["YValueDataType"] ?? XyChartValueDataTypes.Number;
      }
      set
      {
        ViewState["YValueDataType"] = value;
      }
    }
    #endregion

    #region DurationInputFormat
    [Category("Data")]
    [DefaultValue("ss")]
    [Description("Unit of duration values: ss, mm, hh or DD")]
    public string DurationInputFormat
    {
      get
      {
        return (string)ViewState["DurationInputFormat"] ?? "ss";
      }
      set
      {
        ViewState["DurationInputFormat"] = value;
      }
    }
    #endregion

    #region Chart output
    protected override string MovieName
    {
      get { return "amxy"; }
    }

    protected override void AppendSettingsXml(XmlDocument xDoc, XmlNode settingsNode)
    {
      settingsNode.AppendChild(Graphs.GetSettingsXml(xDoc));
    }

    protected override XmlNode GetChartDataXml(XmlDocument xDoc)
    {
      XmlNode chart_node = xDoc.CreateElement("chart");
      // The graphs element is wrapped in a chart element, and the chart-level flag, the x and y
      // data types and the duration unit are all passed down to the collection.
      chart_node.AppendChild(Graphs.GetDataXml(xDoc, GraphSettingsInData, XValueDataType, YValueDataType, DurationInputFormat));
      return chart_node;
    }
    #endregion

    #region Graphs as child controls
    protected override void CreateChildControls()
    {
      // Clearing first keeps graphs from being added twice if child controls are built again.
      Controls.Clear();
      foreach (XyChartGraph graph in Graphs)
      {
        //the chart's own view state carries its graphs; loading them a second time here would undo the page's changes
        graph.EnableViewState = false;
        Controls.Add(graph);
      }
    }
    #endregion

    #region View state
    protected override void LoadViewState(Object savedState)
    {
      if (savedState != null)
      {
        // savedState is the Pair built by SaveViewState: First is the control's own state and
        // Second is the graphs' state, restored in that order.
        Pair p = (Pair)savedState;
        base.LoadViewState(p.First);
        Graphs.LoadViewState(p.Second);
      }
    }

    protected override Object SaveViewState()
    {
      return new Pair(base.SaveViewState(), Graphs.SaveViewState());
    }
    #endregion
  }
}
