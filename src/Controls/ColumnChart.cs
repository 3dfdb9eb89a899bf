/*
 * A column or bar chart web control built on ChartBase that holds series items, graphs and guides.
 * Graph settings and guides go into the settings XML, and a chart element with the series and then
 * the graph data forms the data XML. Data binding refills Series from two named fields of each
 * source row. Series and Graphs are stored in view state next to the base state as a Triplet, and
 * the graphs are also added as child controls with their own view state off.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using System.Xml;

namespace alvaTro
{
  /// <summary>
  /// Column (and bar) chart
  /// </summary>
  [Designer(typeof(ColumnChartDesigner))]
  public class ColumnChart : ChartBase
  {
    #region Series
    private ColumnChartSeriesDataItemCollection _series;

    [Category("Data")]
    [Description("Series (X axis) items")]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ColumnChartSeriesDataItemCollection Series
    {
      get
      {
        if (_series == null)
        {
          _series = new ColumnChartSeriesDataItemCollection();
          // The collection is created lazily. If the control is already tracking, the new
          // collection starts tracking too, so later edits reach SaveViewState.
          if (IsTrackingViewState)
            _series.TrackViewState();
        }
        return _series;
      }
    }
    #endregion

    #region Graphs
    private ColumnChartGraphCollection _graphs;

    [Category("Data")]
    [Description("Graphs of the chart")]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ColumnChartGraphCollection Graphs
    {
      get
      {
        if (_graphs == null)
        {
          _graphs = new ColumnChartGraphCollection();
          if (IsTrackingViewState)
            _graphs.TrackViewState();
        }
        return _graphs;
      }
    }
    #endregion

    #region Guides
    /// <summary>
    /// Guides never get a TrackViewState call and are not part of this class's SaveViewState or
    /// LoadViewState.
    /// </summary>
    private ColumnChartGuideCollection _guides;

    [Description("Guides of the chart")]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ColumnChartGuideCollection Guides
    {
      get
      {
        if (_guides == null)
          _guides = new ColumnChartGuideCollection();
        return _guides;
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
        // A missing entry casts to a null bool?, so it reads as false.
        return (bool?)ViewState["GraphSettingsInData"] ?? false;
      }
      set
      {
        ViewState["GraphSettingsInData"] = value;
      }
    }
    #endregion

    #region DataSeriesItemIDField
    [Category("Data")]
    [DefaultValue("")]
    [TypeConverter(typeof(System.Web.UI.Design.DataFieldConverter))]
    [Description("Name of the field in data source representing identifier of a series (x-axis) item")]
    public string DataSeriesItemIDField
    {
      get
      {
        // When unset this reads as an empty string, and an empty value makes PerformDataBinding do
        // nothing.
        return (string)ViewState["DataSeriesItemIDField"] ?? String.Empty;
      }
      set
      {
        ViewState["DataSeriesItemIDField"] = value;
      }
    }
    #endregion

    #region DataSeriesValueField
    [Category("Data")]
    [DefaultValue("")]
    [TypeConverter(typeof(System.Web.UI.Design.DataFieldConverter))]
    [Description("Name of the field in data source representing the text of a series (x-axis) item")]
    public string DataSeriesValueField
    {
      get
      {
        return (string)ViewState["DataSeriesValueField"] ?? String.Empty;
      }
      set
      {
        ViewState["DataSeriesValueField"] = value;
      }
    }
    #endregion

    #region Chart output
    protected override string MovieName
    {
      // Each chart subclass overrides this with its own fixed name.
      get { return "amcolumn"; }
    }

    protected override void AppendSettingsXml(XmlDocument xDoc, XmlNode settingsNode)
    {
      // Graph settings are appended even when Graphs is empty. The guides element is added only
      // when at least one guide exists.
      settingsNode.AppendChild(Graphs.GetSettingsXml(xDoc));
      if (Guides.Count > 0)
      {
        XmlNode guides_node = settingsNode.AppendChild(xDoc.CreateElement("guides"));
        // One default guide is built once and passed to the GetXml call of every guide.
        ColumnChartGuide defaultGuide = new ColumnChartGuide();
        foreach (ColumnChartGuide guide in Guides)
          guides_node.AppendChild(guide.GetXml(xDoc, defaultGuide));
      }
    }

    protected override XmlNode GetChartDataXml(XmlDocument xDoc)
    {
      // Children go in fixed order: series first, then graph data, with GraphSettingsInData passed
      // through to the graphs.
      XmlNode chart_node = xDoc.CreateElement("chart");
      chart_node.AppendChild(Series.GetXml(xDoc));
      chart_node.AppendChild(Graphs.GetDataXml(xDoc, GraphSettingsInData));
      return chart_node;
    }
    #endregion

    #region Graphs as child controls and data binding
    protected override void CreateChildControls()
    {
      // Clearing first keeps the graphs from being added twice if the child controls are built
      // again.
      Controls.Clear();
      foreach (ColumnChartGraph graph in Graphs)
      {
        //the chart's own view state carries its graphs; loading them a second time here would undo the page's changes
        graph.EnableViewState = false;
        Controls.Add(graph);
      }
    }

    protected override void PerformDataBinding(IEnumerable data)
    {
      // Binding runs only at run time, with a non-null source and both field names set. Otherwise
      // Series and the base binding are left untouched.
      if (!DesignMode && data != null && !String.IsNullOrEmpty(DataSeriesItemIDField) && !String.IsNullOrEmpty(DataSeriesValueField))
      {
        base.PerformDataBinding(data);
        // Old items are removed so that binding replaces them rather than appending; a source of
        // three rows leaves three series items.
        Series.Clear();
        foreach (object row in data)
          Series.Add(new ColumnChartSeriesDataItem(DataBinder.GetPropertyValue(row, DataSeriesItemIDField, null), DataBinder.GetPropertyValue(row, DataSeriesValueField, null)));
      }
    }
    #endregion

    #region View state
    protected override void LoadViewState(Object savedState)
    {
      if (savedState != null)
      {
        // The slots must match SaveViewState: base state, then series, then graphs. A null state
        // skips the base load as well.
        Triplet t = (Triplet)savedState;
        base.LoadViewState(t.First);
        Series.LoadViewState(t.Second);
        Graphs.LoadViewState(t.Third);
      }
    }

    protected override Object SaveViewState()
    {
      return new Triplet(base.SaveViewState(), Series.SaveViewState(), Graphs.SaveViewState());
    }
    #endregion
  }
}
