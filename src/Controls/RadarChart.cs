/*
 * A radar chart web control built on ChartBase that holds axis items, graphs and fills. The
 * settings XML gets the graph settings and, when fills exist, a fills element, while the data XML
 * is a chart element with the axes and then the graph data. Binding rebuilds Axes from two named
 * fields of each source row. Axes and Graphs go into view state as a Triplet with the base state,
 * and the graphs are added as child controls with their own view state disabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Xml;

namespace alvaTro
{
  /// <summary>
  /// Radar chart
  /// </summary>
  [Designer(typeof(RadarChartDesigner))]
  public class RadarChart : ChartBase
  {
    #region Axes
    private RadarChartAxisDataItemCollection _axes;

    [Category("Data")]
    [Description("Axes of the chart")]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public RadarChartAxisDataItemCollection Axes
    {
      get
      {
        if (_axes == null)
        {
          _axes = new RadarChartAxisDataItemCollection();
          // The collection is created on first access. If tracking is already on, the new
          // collection tracks too, so edits after this point are saved.
          if (IsTrackingViewState)
            _axes.TrackViewState();
        }
        return _axes;
      }
    }
    #endregion

    #region Graphs
    private RadarChartGraphCollection _graphs;

    [Category("Data")]
    [Description("Graphs of the chart")]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public RadarChartGraphCollection Graphs
    {
      get
      {
        if (_graphs == null)
        {
          _graphs = new RadarChartGraphCollection();
          if (IsTrackingViewState)
            _graphs.TrackViewState();
        }
        return _graphs;
      }
    }
    #endregion

    #region Fills
    /// <summary>
    /// Fills is a plain List with no state management, so it takes no part in this class's view
    /// state.
    /// </summary>
    private List<RadarChartFill> _fills;

    [Description("Fills between values of the chart")]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public List<RadarChartFill> Fills
    {
      get
      {
        if (_fills == null)
          _fills = new List<RadarChartFill>();
        return _fills;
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
        // If the entry is absent, the nullable cast gives false.
        return (bool?)ViewState["GraphSettingsInData"] ?? false;
      }
      set
      {
        ViewState["GraphSettingsInData"] = value;
      }
    }
    #endregion

    #region DataAxisItemIDField
    [Category("Data")]
    [DefaultValue("")]
    [TypeConverter(typeof(System.Web.UI.Design.DataFieldConverter))]
    [Description("Name of the field in data source representing identifier of an axis item")]
    public string DataAxisItemIDField
    {
      get
      {
        // Defaults to an empty string, and an empty value stops PerformDataBinding.
        return (string)ViewState["DataAxisItemIDField"] ?? String.Empty;
      }
      set
      {
        ViewState["DataAxisItemIDField"] = value;
      }
    }
    #endregion

    #region DataAxisValueField
    [Category("Data")]
    [DefaultValue("")]
    [TypeConverter(typeof(System.Web.UI.Design.DataFieldConverter))]
    [Description("Name of the field in data source representing the text of an axis item")]
    public string DataAxisValueField
    {
      get
      {
        return (string)ViewState["DataAxisValueField"] ?? String.Empty;
      }
      set
      {
        ViewState["DataAxisValueField"] = value;
      }
    }
    #endregion

    #region Chart output
    protected override string MovieName
    {
      // Each chart subclass overrides this with its own fixed name.
      get { return "amradar"; }
    }

    protected override void AppendSettingsXml(XmlDocument xDoc, XmlNode settingsNode)
    {
      // Graph settings are appended unconditionally. The fills element appears only when at least
      // one fill exists.
      settingsNode.AppendChild(Graphs.GetSettingsXml(xDoc));
      if (Fills.Count > 0)
      {
        XmlNode fills_node = settingsNode.AppendChild(xDoc.CreateElement("fills"));
        // One default fill is constructed once and passed to each fill's GetXml.
        RadarChartFill defaultFill = new RadarChartFill();
        foreach (RadarChartFill fill in Fills)
          fills_node.AppendChild(fill.GetXml(xDoc, defaultFill));
      }
    }

    protected override XmlNode GetChartDataXml(XmlDocument xDoc)
    {
      XmlNode chart_node = xDoc.CreateElement("chart");
      // The axes come before the graph data inside the chart element, and GraphSettingsInData is
      // forwarded to the graphs.
      chart_node.AppendChild(Axes.GetXml(xDoc));
      chart_node.AppendChild(Graphs.GetDataXml(xDoc, GraphSettingsInData));
      return chart_node;
    }
    #endregion

    #region Graphs as child controls and data binding
    protected override void CreateChildControls()
    {
      // The clear prevents duplicate graph children when the child controls are created again.
      Controls.Clear();
      foreach (RadarChartGraph graph in Graphs)
      {
        //the chart's own view state carries its graphs; loading them a second time here would undo the page's changes
        graph.EnableViewState = false;
        Controls.Add(graph);
      }
    }

    protected override void PerformDataBinding(IEnumerable data)
    {
      // Binding needs run-time mode, a non-null source and both axis field names. Otherwise Axes
      // stays as it is and the base binding is skipped.
      if (!DesignMode && data != null && !String.IsNullOrEmpty(DataAxisItemIDField) && !String.IsNullOrEmpty(DataAxisValueField))
      {
        base.PerformDataBinding(data);
        // Axes is cleared first, so each source row becomes exactly one axis item; four rows give
        // four axes.
        Axes.Clear();
        foreach (object row in data)
          Axes.Add(new RadarChartAxisDataItem(DataBinder.GetPropertyValue(row, DataAxisItemIDField, null), DataBinder.GetPropertyValue(row, DataAxisValueField, null)));
      }
    }
    #endregion

    #region View state
    protected override void LoadViewState(Object savedState)
    {
      if (savedState != null)
      {
        // The slot order mirrors SaveViewState: base, then axes, then graphs. A null state skips
        // the base load too.
        Triplet t = (Triplet)savedState;
        base.LoadViewState(t.First);
        Axes.LoadViewState(t.Second);
        Graphs.LoadViewState(t.Third);
      }
    }

    protected override Object SaveViewState()
    {
      return new Triplet(base.SaveViewState(), Axes.SaveViewState(), Graphs.SaveViewState());
    }
    #endregion
  }
}
