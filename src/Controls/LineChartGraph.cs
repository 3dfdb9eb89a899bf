using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Xml;

namespace alvaTro
{
	/// <summary>
	/// This class stores settings for a single line graph.
	/// </summary>
	[ToolboxItem(false)]
	public class LineChartGraph : DataBoundControl
	{
		/// <summary>
		/// Created on first access through Items.
		/// </summary>
		private LineChartValuesDataItemCollection _items;

		#region graph properties

		/// <summary>
		/// The shape of the bullet that marks each line graph point
		/// </summary>
		[Description("The shape of the bullet that marks each line graph point")]
		[Category("Appearance"), DefaultValue(typeof(LineChartBulletTypes), "NotSet")]
		public LineChartBulletTypes Bullet
		{
			get {
				object o = ViewState["Bullet"];
				// NotSet is the unset value and writes no bullet element.
				return (o == null ? LineChartBulletTypes.NotSet : (LineChartBulletTypes)o);
			}
			set {
				ViewState["Bullet"] = value;
			}
		}

		/// <summary>
		/// The URL of the bullet file for custom bullets
		/// </summary>
		[Description("The URL of the bullet file for custom bullets")]
		[Category("Appearance"), DefaultValue(typeof(string), "")]
		public string BulletUrl
		{
			get {
				object o = ViewState["BulletUrl"];
				return (o == null ? string.Empty : (string)o);
			}
			set {
				ViewState["BulletUrl"] = value;
			}
		}

		/// <summary>
		/// Name of the field in data source representing identifier of a series (x-axis) item
		/// </summary>
		[Description("Name of the field in data source representing identifier of a series (x-axis) item")]
		[Category("Data"), TypeConverter(typeof(System.Web.UI.Design.DataFieldConverter))]
		[DefaultValue(typeof(string), "")]
		public string DataSeriesItemIDField
		{
			get {
				object o = ViewState["DataSeriesItemIDField"];
				return (o == null ? string.Empty : (string)o);
			}
			set {
				ViewState["DataSeriesItemIDField"] = value;
			}
		}

		/// <summary>
		/// Name of the field in data source representing item value
		/// </summary>
		[Description("Name of the field in data source representing item value")]
		[Category("Data"), TypeConverter(typeof(System.Web.UI.Design.DataFieldConverter))]
		[DefaultValue(typeof(string), "")]
		public string DataValueField
		{
			get {
				object o = ViewState["DataValueField"];
				return (o == null ? string.Empty : (string)o);
			}
			set {
				ViewState["DataValueField"] = value;
			}
		}

		/// <summary>
		/// If set to true graph settings will be included along with data.
		/// </summary>
		[Description("If set to true graph settings will be included along with data.")]
		[Category("Data")]
		public bool? GraphSettingsInData
		{
			get {
				object o = ViewState["GraphSettingsInData"];
				// Null means the graph follows the chart's GraphSettingsInData. True or false
				// overrides it.
				return (bool?)o;
			}
			set {
				ViewState["GraphSettingsInData"] = value;
			}
		}

		/// <summary>
		/// Graph data items
		/// </summary>
		[Description("Graph data items")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public virtual LineChartValuesDataItemCollection Items
		{
			get {
				if (_items == null)
				{
					_items = new LineChartValuesDataItemCollection();
					// A collection created after tracking began starts tracking at once, matching
					// one created earlier.
					if (IsTrackingViewState) { _items.TrackViewState(); }
				}

				return _items;
			}
		}

		/// <summary>
		/// The title of the graph. This is important for the legend.
		/// </summary>
		[Description("The title of the graph. This is important for the legend.")]
		[DefaultValue(typeof(string), "")]
		public string Title
		{
			get {
				object o = ViewState["Title"];
				return (o == null ? string.Empty : (string)o);
			}
			set {
				ViewState["Title"] = value;
			}
		}

		/// <summary>
		/// If this is set to true, the graph will be represented in the legend
		/// </summary>
		[Description("If this is set to true, the graph will be represented in the legend")]
		[DefaultValue(true)]
		public bool VisibleInLegend
		{
			get {
				object o = ViewState["VisibleInLegend"];
				// An unset value reads as true, so only false differs from a default graph and
				// gets written.
				return (o == null ? true : (bool)o);
			}
			set {
				ViewState["VisibleInLegend"] = value;
			}
		}

		#endregion

		#region XML output generating
		/// <summary>
		/// Generating data xml for this graph (for internal use).
		/// </summary>
		/// <param name="xmlDoc">Owner object to create nodes.</param>
		/// <param name="defaultValues">Default graph property values.</param>
		/// <param name="graphID">Graph identifier.</param>
		/// <param name="graphSettingsInData">If true graph settings will be included along with data.</param>
		/// <returns>Resulting XML node containing data.</returns>
		public virtual XmlNode GetDataXml(XmlDocument xmlDoc, LineChartGraph defaultValues, string graphID, bool graphSettingsInData)
		{
			// With no defaults given, a new graph is used, so every property that differs from an
			// unset graph is written.
			if (defaultValues == null) { defaultValues = new LineChartGraph(); }
			XmlNode rootNode = Items.GetXml(xmlDoc, graphID);
			// The graph's own flag wins when it is set. For example, chart true with graph false
			// gives plain data, and chart true with graph unset adds the settings.
			if (GraphSettingsInData == null ? graphSettingsInData : (bool)GraphSettingsInData)
			{
				XmlNode settingsNode = GetSettingsXml(xmlDoc, defaultValues, graphID);
				// Only child elements are copied. The gid attribute sits on the settings element
				// itself, so it is never added here.
				if (!settingsNode.HasChildNodes) { return rootNode; }
				foreach (XmlNode settingNode in settingsNode.ChildNodes)
				{
					// Each setting becomes an attribute named after its element. For example, a
					// title element holding "Sales" becomes title="Sales".
					XmlAttribute attr = xmlDoc.CreateAttribute(settingNode.LocalName);
					attr.Value = settingNode.InnerText;
					rootNode.Attributes.Append(attr);
				}
			}
			return rootNode;
		}

		/// <summary>
		/// Generating graph settings xml (for internal use).
		/// </summary>
		/// <param name="xmlDoc">Owner object to create nodes.</param>
		/// <param name="defaultValues">Default graph property values.</param>
		/// <param name="graphID">Graph identifier.</param>
		/// <returns>Resulting XML node containing graph settings.</returns>
		public virtual XmlNode GetSettingsXml(XmlDocument xmlDoc, LineChartGraph defaultValues, string graphID)
		{
			// create parent node
			XmlNode rootNode = xmlDoc.CreateElement("graph");

			// add ID attribute
			if (!string.IsNullOrEmpty(graphID))
			{
				// Omitted when the ID is null or empty. The collection passes each graph's index,
				// e.g. "0", "1".
				XmlAttribute idAttribute = xmlDoc.CreateAttribute("gid");
				idAttribute.Value = graphID;
				rootNode.Attributes.Append(idAttribute);
			}

			// Written only when it differs from the default graph's title.
			if (Title != defaultValues.Title)
			{
				XmlNode titleNode = xmlDoc.CreateElement("title");
				titleNode.InnerText = Title;
				rootNode.AppendChild(titleNode);
			}

			// color of the line
			if (ForeColor != defaultValues.ForeColor)
			{
				XmlNode colorNode = xmlDoc.CreateElement("color");
				// Rebuilding the color from its ARGB value drops its known-color name, so ToHtml
				// gives hex rather than a name. For example, Color.Red becomes "#FF0000", not
				// "Red". Alpha is not written.
				colorNode.InnerText = System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(ForeColor.ToArgb()));
				rootNode.AppendChild(colorNode);
			}

			// NotSet writes nothing. Custom is handled below because it needs a URL.
			if (Bullet != LineChartBulletTypes.NotSet && Bullet != LineChartBulletTypes.Custom)
			{
				XmlNode bullet = xmlDoc.CreateElement("bullet");
				switch (Bullet)
				{
					case LineChartBulletTypes.Square:
						bullet.InnerText = "square";
						break;
					case LineChartBulletTypes.Round:
						bullet.InnerText = "round";
						break;
					case LineChartBulletTypes.SquareOutlined:
						bullet.InnerText = "square_outlined";
						break;
					case LineChartBulletTypes.RoundOutlined:
						bullet.InnerText = "round_outlined";
						break;
					case LineChartBulletTypes.SquareOutline:
						bullet.InnerText = "square_outline";
						break;
					case LineChartBulletTypes.RoundOutline:
						bullet.InnerText = "round_outline";
						break;
					// Any value not listed above falls back to "square".
					default:
						bullet.InnerText = "square";
						break;
				}

				rootNode.AppendChild(bullet);
			}

			// A custom bullet without a URL writes no bullet element.
			if (Bullet == LineChartBulletTypes.Custom && !string.IsNullOrEmpty(BulletUrl))
			{
				XmlNode bullet = xmlDoc.CreateElement("bullet");
				bullet.InnerText = BulletUrl;
				rootNode.AppendChild(bullet);
			}

			if (VisibleInLegend != defaultValues.VisibleInLegend)
			{
				XmlNode visibleInLegendNode = xmlDoc.CreateElement("visible_in_legend");
				// Lowercased because bool.ToString gives "False".
				visibleInLegendNode.InnerText = VisibleInLegend.ToString().ToLower();
				rootNode.AppendChild(visibleInLegendNode);
			}

			return rootNode;
		}
		#endregion

		#region control state implementation
		/// <summary>
		/// Saves the state of the control's public settable properties to a single object.
		/// </summary>
		/// <returns>Object containing control settings.</returns>
		public object GetViewState()
		{
			//the chart's view state carries its graphs, set up before they track, so all of their settings are saved, fore color included
			TrackViewState();
			// Writing the value back stores it now that tracking is on, so it is saved even when
			// it was set from markup before tracking.
			ForeColor = ForeColor;
			// Marks every entry in the bag as changed, so settings stored before tracking are
			// saved as well.
			ViewState.SetDirty(true);
			// LoadFromViewState reads the same order: own state first, then items.
			return new Pair(base.SaveViewState(), Items.SaveViewState());
		}

		/// <summary>
		/// Loads the state of the control's public settable properties from a single object.
		/// </summary>
		/// <param name="savedState">Object containing all control settings.</param>
		public void LoadFromViewState(object savedState)
		{
			// A null state leaves settings and items unchanged.
			if (savedState != null)
			{
				Pair state = (Pair)savedState;
				base.LoadViewState(state.First);
				Items.LoadViewState(state.Second);
			}
		}
		#endregion

		#region component lifecycle methods

		/// <summary>
		/// Overriden <c>LoadViewState</c>.
		/// </summary>
		protected override void LoadViewState(object savedState)
		{
			// Framework loading takes the same path the graph collection uses for rebuilt graphs.
			LoadFromViewState(savedState);
		}

		/// <summary>
		/// Clears and initializes <c>Items</c> in <c>PerformDataBinding</c> method.
		/// </summary>
		/// <param name="data">Enumerable data.</param>
		protected override void PerformDataBinding(System.Collections.IEnumerable data)
		{
			// Skipped in design mode, for null data, or when either field name is empty. Items
			// then keeps its current entries.
			if (!DesignMode && data != null && !string.IsNullOrEmpty(DataValueField) && !string.IsNullOrEmpty(DataSeriesItemIDField))
			{
				base.PerformDataBinding(data);

				// Bound rows replace the existing items, one per row, in data order.
				Items.Clear();
				foreach (object row in data)
				{
					Items.Add(new LineChartValuesDataItem(DataBinder.GetPropertyValue(row, DataSeriesItemIDField, null), DataBinder.GetPropertyValue(row, DataValueField)));
				}
			}
		}

		/// <summary>
		/// Overriden <c>SaveViewState</c>.
		/// </summary>
		protected override object SaveViewState()
		{
			return GetViewState();
		}
		#endregion
	}
}
