/*
 * Pie chart control whose slices live in an Items collection, filled either declaratively as inner
 * markup or by data binding from two named fields of each data row. The base chart asks for the
 * chart's data through GetChartDataXml, which hands the work to the collection. View state is kept
 * as a pair: the base control's state first, then the items' state.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using System.Xml;

namespace alvaTro
{
  /// <summary>
  /// Pie chart
  /// </summary>
  public class PieChart : ChartBase
  {
    #region Items
    private PieChartDataItemCollection _items;

    [Category("Data")]
    [Description("Slices of the pie")]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public PieChartDataItemCollection Items
    {
      get
      {
        // The collection is created on first access; if view state is already being tracked, the
        // new collection starts tracking too, so later changes to it are saved.
        if (_items == null)
        {
          _items = new PieChartDataItemCollection();
          if (IsTrackingViewState)
            _items.TrackViewState();
        }
        return _items;
      }
    }
    #endregion

    #region DataTitleField
    [Category("Data")]
    [DefaultValue("")]
    [TypeConverter(typeof(System.Web.UI.Design.DataFieldConverter))]
    [Description("Name of the field in data source representing the title of a slice")]
    public string DataTitleField
    {
      get
      {
        // Returns an empty string when nothing is stored, matching the DefaultValue.
        return (string)ViewState["DataTitleField"] ?? String.Empty;
      }
      set
      {
        ViewState["DataTitleField"] = value;
      }
    }
    #endregion

    #region DataValueField
    [Category("Data")]
    [DefaultValue("")]
    [TypeConverter(typeof(System.Web.UI.Design.DataFieldConverter))]
    [Description("Name of the field in data source representing the value of a slice")]
    public string DataValueField
    {
      get
      {
        return (string)ViewState["DataValueField"] ?? String.Empty;
      }
      set
      {
        ViewState["DataValueField"] = value;
      }
    }
    #endregion

    #region Chart output
    protected override string MovieName
    {
      get { return "ampie"; }
    }

    protected override XmlNode GetChartDataXml(XmlDocument xDoc)
    {
      return Items.GetItemsXml(xDoc);
    }
    #endregion

    #region Data binding
    protected override void PerformDataBinding(IEnumerable data)
    {
      // Binding runs only at run time with both field names set; otherwise existing Items are left
      // unchanged.
      if (!DesignMode && data != null && !String.IsNullOrEmpty(DataTitleField) && !String.IsNullOrEmpty(DataValueField))
      {
        base.PerformDataBinding(data);
        // Cleared first so that rebinding replaces the slices instead of appending to them.
        Items.Clear();
        foreach (object row in data)
          Items.Add(new PieChartDataItem(DataBinder.GetPropertyValue(row, DataTitleField, null), DataBinder.GetPropertyValue(row, DataValueField)));
      }
    }
    #endregion

    #region View state
    protected override void LoadViewState(Object savedState)
    {
      if (savedState != null)
      {
        // Must unpack in the same order SaveViewState packs: First is base state, Second is item
        // state.
        Pair p = (Pair)savedState;
        base.LoadViewState(p.First);
        Items.LoadViewState(p.Second);
      }
    }

    protected override Object SaveViewState()
    {
      return new Pair(base.SaveViewState(), Items.SaveViewState());
    }
    #endregion
  }
}
