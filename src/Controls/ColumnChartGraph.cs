using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Caching;
using System.ComponentModel;
using System.Xml;
using System.Drawing;

namespace alvaTro
{
	/// <summary>
	/// This class stores settings for a single column graph.
	/// </summary>
	[ToolboxItem(false)]
	public class ColumnChartGraph : DataBoundControl
	{
		/// <summary>
		/// The two collections live outside ViewState and are saved as the second and third parts
		/// of the Triplet built in GetViewState.
		/// </summary>
		private ColorCollection _gradient_fill_colors;
		private ColumnChartValuesDataItemCollection _items;

		#region graph properties

		/// <summary>
		/// The opacity of the column/line
		/// </summary>
		[Description("The opacity of the column/line")]
		[Category("Appearance")]
		public byte? Alpha
		{
			get {
				// A null result means the value was never set, and the nullable type keeps that
				// apart from 0. GetSettingsXml then writes alpha only when it differs from the
				// defaults.
				object o = ViewState["Alpha"];
				return (byte?)o;
			}
			set {
				ViewState["Alpha"] = value;
			}
		}

		/// <summary>
		/// The opacity of the area fill. If you want to have an area chart, not just a line graph, 
		/// then set this parameter to higher than 0. The area below the graph line will be filled 
		/// with a color. (The filled area extends down to the next graph line, or to the X-axis, 
		/// whichever is closest.)
		/// </summary>
		[Description("The opacity of the area fill. If you want to have an area chart, not just a line graph, then set this parameter to higher than 0. The area below the graph line will be filled with a color. (The filled area extends down to the next graph line, or to the X-axis, whichever is closest.)")]
		[Category("Appearance")]
		[DefaultValue(typeof(byte), "0")]
		public byte AreaFillAlpha
		{
			get {
				object o = ViewState["AreaFillAlpha"];
				// Unset reads as 0, which matches the default instance, so fill_alpha is written
				// only for a nonzero value.
				return (o == null ? (byte)0 : (byte)o);
			}
			set {
				ViewState["AreaFillAlpha"] = value;
			}
		}

		/// <summary>
		/// The opacity of the data point balloon
		/// </summary>
		[Description("The opacity of the data point balloon")]
		[Category("Balloons")]
		public byte? BalloonAlpha
		{
			get {
				object o = ViewState["BalloonAlpha"];
				return (byte?)o;
			}
			set {
				ViewState["BalloonAlpha"] = value;
			}
		}

		/// <summary>
		/// The color of the data point balloon
		/// </summary>
		[Description("The color of the data point balloon")]
		[Category("Balloons"), DefaultValue(typeof(Color), ""), TypeConverter(typeof(WebColorConverter))]
		public Color BalloonColor
		{
			get {
				object o = ViewState["BalloonColor"];
				return (o == null ? Color.Empty : (Color)o);
			}
			set {
				ViewState["BalloonColor"] = value;
			}
		}

		/// <summary>
		/// The color of the text in the data point balloon
		/// </summary>
		[Description("The color of the text in the data point balloon")]
		[Category("Balloons"), DefaultValue(typeof(Color), ""), TypeConverter(typeof(WebColorConverter))]
		public Color BalloonTextColor
		{
			get {
				object o = ViewState["BalloonTextColor"];
				return (o == null ? Color.Empty : (Color)o);
			}
			set {
				ViewState["BalloonTextColor"] = value;
			}
		}

		/// <summary>
		/// The text in the data point balloon. 
		/// Tags in curly brackets { } will be replaced with the information taken from the data file. 
		/// Tags: {title}, {value}, {series}, {description}, {percents}
		/// </summary>
		[Description("The text in the data point balloon. Tags in curly brackets { } will be replaced with the information taken from the data file. Tags: {title}, {value}, {series}, {description}, {percents}")]
		[Category("Balloons"), DefaultValue(typeof(string), "")]
		public string BalloonTextFormatString
		{
			get {
				object o = ViewState["BalloonTextFormatString"];
				return (o == null ? string.Empty : (string)o);
			}
			set {
				ViewState["BalloonTextFormatString"] = value;
			}
		}

		/// <summary>
		/// The shape of the bullet that marks each line graph point
		/// </summary>
		[Description("The shape of the bullet that marks each line graph point")]
		[Category("Appearance"), DefaultValue(typeof(ColumnChartBulletTypes), "NotSet")]
		public ColumnChartBulletTypes Bullet
		{
			get {
				object o = ViewState["Bullet"];
				return (o == null ? ColumnChartBulletTypes.NotSet : (ColumnChartBulletTypes)o);
			}
			set {
				ViewState["Bullet"] = value;
			}
		}

		/// <summary>
		/// The color of the bullet. This only affects predefined bullet shapes, not custom Flash bullets.
		/// </summary>
		[Description("The color of the bullet. This only affects predefined bullet shapes, not custom Flash bullets.")]
		[Category("Appearance"), DefaultValue(typeof(Color), ""), TypeConverter(typeof(WebColorConverter))]
		public Color BulletColor
		{
			get {
				object o = ViewState["BulletColor"];
				return (o == null ? Color.Empty : (Color)o);
			}
			set {
				ViewState["BulletColor"] = value;
			}
		}

		/// <summary>
		/// The size of the bullet. This only affects predefined bullet shapes, not custom Flash bullets.
		/// </summary>
		[Description("The size of the bullet. This only affects predefined bullet shapes, not custom Flash bullets.")]
		[Category("Appearance")]
		public byte? BulletSize
		{
			get {
				object o = ViewState["BulletSize"];
				return (byte?)o;
			}
			set {
				ViewState["BulletSize"] = value;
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
		/// Name of the field in data source representing bullet color of "standard" bullet for the item
		/// </summary>
		[Description("Name of the field in data source representing bullet color of \"standard\" bullet for the item")]
		[Category("Data"), TypeConverter(typeof(System.Web.UI.Design.DataFieldConverter))]
		[DefaultValue(typeof(string), "")]
		public string DataBulletColorField
		{
			get {
				object o = ViewState["DataBulletColorField"];
				return (o == null ? string.Empty : (string)o);
			}
			set {
				ViewState["DataBulletColorField"] = value;
			}
		}

		/// <summary>
		/// Name of the field in data source representing bullet type for the item
		/// </summary>
		[Description("Name of the field in data source representing bullet type for the item")]
		[Category("Data"), TypeConverter(typeof(System.Web.UI.Design.DataFieldConverter))]
		[DefaultValue(typeof(string), "")]
		public string DataBulletField
		{
			get {
				object o = ViewState["DataBulletField"];
				return (o == null ? string.Empty : (string)o);
			}
			set {
				ViewState["DataBulletField"] = value;
			}
		}

		/// <summary>
		/// Name of the field in data source representing bullet size of "standard" bullet for the item
		/// </summary>
		[Description("Name of the field in data source representing bullet size of \"standard\" bullet for the item")]
		[Category("Data"), TypeConverter(typeof(System.Web.UI.Design.DataFieldConverter))]
		[DefaultValue(typeof(string), "")]
		public string DataBulletSizeField
		{
			get {
				object o = ViewState["DataBulletSizeField"];
				return (o == null ? string.Empty : (string)o);
			}
			set {
				ViewState["DataBulletSizeField"] = value;
			}
		}

		/// <summary>
		/// Name of the field in data source representing bullet url of custom bullet for the item
		/// </summary>
		[Description("Name of the field in data source representing bullet url of custom bullet for the item")]
		[Category("Data"), TypeConverter(typeof(System.Web.UI.Design.DataFieldConverter))]
		[DefaultValue(typeof(string), "")]
		public string DataBulletUrlField
		{
			get {
				object o = ViewState["DataBulletUrlField"];
				return (o == null ? string.Empty : (string)o);
			}
			set {
				ViewState["DataBulletUrlField"] = value;
			}
		}

		/// <summary>
		/// Name of the field in data source representing item color
		/// </summary>
		[Description("Name of the field in data source representing item color")]
		[Category("Data"), TypeConverter(typeof(System.Web.UI.Design.DataFieldConverter))]
		[DefaultValue(typeof(string), "")]
		public string DataColorField
		{
			get {
				object o = ViewState["DataColorField"];
				return (o == null ? string.Empty : (string)o);
			}
			set {
				ViewState["DataColorField"] = value;
			}
		}

		/// <summary>
		/// Name of the field in data source representing item description
		/// </summary>
		[Description("Name of the field in data source representing item description")]
		[Category("Data"), TypeConverter(typeof(System.Web.UI.Design.DataFieldConverter))]
		[DefaultValue(typeof(string), "")]
		public string DataDescriptionField
		{
			get {
				object o = ViewState["DataDescriptionField"];
				return (o == null ? string.Empty : (string)o);
			}
			set {
				ViewState["DataDescriptionField"] = value;
			}
		}

		/// <summary>
		/// Name of the field in data source representing gradient colors for the item
		/// </summary>
		[Description("Name of the field in data source representing gradient colors for the item")]
		[Category("Data"), TypeConverter(typeof(System.Web.UI.Design.DataFieldConverter))]
		[DefaultValue(typeof(string), "")]
		public string DataGradientFillColorsField
		{
			get {
				object o = ViewState["DataGradientFillColorsField"];
				return (o == null ? string.Empty : (string)o);
			}
			set {
				ViewState["DataGradientFillColorsField"] = value;
			}
		}

		/// <summary>
		/// The text of a data label. Tags: {title}, {value}, {series}, {percents}, {difference}
		/// </summary>
		[Description("The text of a data label. Tags: {title}, {value}, {series}, {percents}, {difference}")]
		[DefaultValue(typeof(string), "")]
		public string DataLabelFormatString
		{
			get {
				object o = ViewState["DataLabelFormatString"];
				return (o == null ? string.Empty : (string)o);
			}
			set {
				ViewState["DataLabelFormatString"] = value;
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
		/// Name of the field in data source representing start value
		/// </summary>
		[Description("Name of the field in data source representing start value")]
		[Category("Data"), TypeConverter(typeof(System.Web.UI.Design.DataFieldConverter))]
		[DefaultValue(typeof(string), "")]
		public string DataStartValueField
		{
			get {
				object o = ViewState["DataStartValueField"];
				return (o == null ? string.Empty : (string)o);
			}
			set {
				ViewState["DataStartValueField"] = value;
			}
		}

		/// <summary>
		/// Name of the field in data source representing URL for the item
		/// </summary>
		[Description("Name of the field in data source representing URL for the item")]
		[Category("Data"), TypeConverter(typeof(System.Web.UI.Design.DataFieldConverter))]
		[DefaultValue(typeof(string), "")]
		public string DataUrlField
		{
			get {
				object o = ViewState["DataUrlField"];
				return (o == null ? string.Empty : (string)o);
			}
			set {
				ViewState["DataUrlField"] = value;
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
		/// The columns/bars will be filled with a gradient between all these colors. 
		/// You can list multiple colors
		/// </summary>
		[Description("The columns/bars will be filled with a gradient between all these colors. You can list multiple colors")]
		[Category("Appearance"), PersistenceMode(PersistenceMode.Attribute), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(typeof(ColorCollection), ""), TypeConverter(typeof(ColorCollectionConverter))]
		public virtual ColorCollection GradientFillColors
		{
			get {
				// The collection is created on first access. It starts tracking at once if the
				// control already tracks, so later changes reach its saved state.
				if (_gradient_fill_colors == null)
				{
					_gradient_fill_colors = new ColorCollection();
					if (IsTrackingViewState) { _gradient_fill_colors.TrackViewState(); }
				}

				return _gradient_fill_colors;
			}
			set { _gradient_fill_colors = value; }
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
				return (bool?)o;
			}
			set {
				ViewState["GraphSettingsInData"] = value;
			}
		}

		/// <summary>
		/// The graph type. Column means the graph consists of columns/bars (as defined by type in the 
		/// general settings). Line means a line graph
		/// </summary>
		[Description("The graph type. Column means the graph consists of columns/bars (as defined by type in the general settings). Line means a line graph")]
		[Category("Appearance"), DefaultValue(typeof(ColumnChartGraphTypes), "Column")]
		public ColumnChartGraphTypes GraphType
		{
			get {
				object o = ViewState["GraphType"];
				return (o == null ? ColumnChartGraphTypes.Column : (ColumnChartGraphTypes)o);
			}
			set {
				ViewState["GraphType"] = value;
			}
		}

		/// <summary>
		/// Graph data items
		/// </summary>
		[Description("Graph data items")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public virtual ColumnChartValuesDataItemCollection Items
		{
			get {
				// The collection is created on first access and starts tracking if the control
				// already tracks, so items added afterwards are recorded.
				if (_items == null)
				{
					_items = new ColumnChartValuesDataItemCollection();
					if (IsTrackingViewState) { _items.TrackViewState(); }
				}

				return _items;
			}
		}

		/// <summary>
		/// The width of the graph line. 0 means hairline, but still visible 
		/// (set alpha=0 for an invisible graph line).
		/// </summary>
		[Description("The width of the graph line. 0 means hairline, but still visible (set alpha=0 for an invisible graph line).")]
		[Category("Appearance"), DefaultValue(2)]
		public int LineWidth
		{
			get {
				object o = ViewState["LineWidth"];
				// Unset reads as 2, the same as the default instance, so width is written only
				// when it differs from 2.
				return (o == null ? 2 : (int)o);
			}
			set {
				ViewState["LineWidth"] = value;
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
		public virtual XmlNode GetDataXml(XmlDocument xmlDoc, ColumnChartGraph defaultValues, string graphID, bool graphSettingsInData)
		{
			// A fresh instance holds only built-in defaults, so each setting is emitted only when
			// this graph differs from them.
			if (defaultValues == null) { defaultValues = new ColumnChartGraph(); }
			XmlNode rootNode = Items.GetXml(xmlDoc, graphID);
			// The graph's own GraphSettingsInData, when set, overrides the flag passed in by the
			// caller.
			if (GraphSettingsInData == null ? graphSettingsInData : (bool)GraphSettingsInData)
			{
				XmlNode settingsNode = GetSettingsXml(xmlDoc, defaultValues, graphID);
				if (!settingsNode.HasChildNodes) { return rootNode; }
				// Each setting element becomes an attribute on the data node, named after the
				// element and holding its text. Only child elements are copied; the gid attribute
				// of the settings node is not.
				foreach (XmlNode settingNode in settingsNode.ChildNodes)
				{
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
		public virtual XmlNode GetSettingsXml(XmlDocument xmlDoc, ColumnChartGraph defaultValues, string graphID)
		{
			// create parent node
			XmlNode rootNode = xmlDoc.CreateElement("graph");

			// add ID attribute
			if (!string.IsNullOrEmpty(graphID))
			{
				XmlAttribute idAttribute = xmlDoc.CreateAttribute("gid");
				idAttribute.Value = graphID;
				rootNode.Attributes.Append(idAttribute);
			}

			// whether to show line or column
			XmlNode typeNode = xmlDoc.CreateElement("type");
			// Type is always written, even at its default. For example, Column gives "column".
			typeNode.InnerText = GraphType.ToString().ToLower();
			rootNode.AppendChild(typeNode);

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
				// Rebuilding from ARGB drops the known-color name, so ToHtml gives hex rather than
				// a name. For example, Color.Red gives "#FF0000" instead of "Red". ToHtml also
				// ignores the alpha channel.
				colorNode.InnerText = System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(ForeColor.ToArgb()));
				rootNode.AppendChild(colorNode);
			}

			// opacity of the line
			if (Alpha != defaultValues.Alpha)
			{
				XmlNode alphaNode = xmlDoc.CreateElement("alpha");
				alphaNode.InnerText = Alpha.ToString();
				rootNode.AppendChild(alphaNode);
			}

			if (DataLabelFormatString != defaultValues.DataLabelFormatString)
			{
				XmlNode dataLabelFormatString = xmlDoc.CreateElement("data_labels");
				dataLabelFormatString.InnerText = DataLabelFormatString;
				rootNode.AppendChild(dataLabelFormatString);
			}

			// Each instance builds its own collection on demand, so the reference test passes for
			// any other graph. In effect the colors are written whenever at least one is present.
			if (!ReferenceEquals(GradientFillColors, defaultValues.GradientFillColors) && GradientFillColors != null && GradientFillColors.Count > 0)
			{
				XmlNode gradientNode = xmlDoc.CreateElement("gradient_fill_colors");
				gradientNode.InnerText = GradientFillColors.ToString();
				rootNode.AppendChild(gradientNode);
			}

			// color of the background of the balloon
			if (BalloonColor != defaultValues.BalloonColor)
			{
				XmlNode balloonColorNode = xmlDoc.CreateElement("balloon_color");
				balloonColorNode.InnerText = System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(BalloonColor.ToArgb()));
				rootNode.AppendChild(balloonColorNode);
			}

			if (BalloonAlpha != defaultValues.BalloonAlpha)
			{
				XmlNode balloonAlpha = xmlDoc.CreateElement("balloon_alpha");
				balloonAlpha.InnerText = BalloonAlpha.ToString();
				rootNode.AppendChild(balloonAlpha);
			}

			// color of the text on the balloon
			if (BalloonTextColor != defaultValues.BalloonTextColor)
			{
				XmlNode balloonTextColor = xmlDoc.CreateElement("balloon_text_color");
				balloonTextColor.InnerText = System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(BalloonTextColor.ToArgb()));
				rootNode.AppendChild(balloonTextColor);
			}

			if (BalloonTextFormatString != defaultValues.BalloonTextFormatString)
			{
				XmlNode balloonText = xmlDoc.CreateElement("balloon_text");
				balloonText.InnerText = BalloonTextFormatString;
				rootNode.AppendChild(balloonText);
			}

			if (AreaFillAlpha != defaultValues.AreaFillAlpha)
			{
				XmlNode fillAlpha = xmlDoc.CreateElement("fill_alpha");
				fillAlpha.InnerText = AreaFillAlpha.ToString();
				rootNode.AppendChild(fillAlpha);
			}

			if (LineWidth != defaultValues.LineWidth)
			{
				XmlNode width = xmlDoc.CreateElement("width");
				width.InnerText = LineWidth.ToString();
				rootNode.AppendChild(width);
			}

			// Bullet is not compared against the defaults: any predefined shape is always written.
			// NotSet writes nothing, and Custom is handled below.
			if (Bullet != ColumnChartBulletTypes.NotSet && Bullet != ColumnChartBulletTypes.Custom)
			{
				XmlNode bullet = xmlDoc.CreateElement("bullet");
				switch (Bullet)
				{
					case ColumnChartBulletTypes.Square:
						bullet.InnerText = "square";
						break;
					case ColumnChartBulletTypes.Round:
						bullet.InnerText = "round";
						break;
					case ColumnChartBulletTypes.SquareOutlined:
						bullet.InnerText = "square_outlined";
						break;
					case ColumnChartBulletTypes.RoundOutlined:
						bullet.InnerText = "round_outlined";
						break;
					case ColumnChartBulletTypes.SquareOutline:
						bullet.InnerText = "square_outline";
						break;
					case ColumnChartBulletTypes.RoundOutline:
						bullet.InnerText = "round_outline";
						break;
					// Any enum value not listed above falls back to "square".
					default:
						bullet.InnerText = "square";
						break;
				}

				rootNode.AppendChild(bullet);
			}

			// A custom bullet reuses the same element name but carries the URL. Without a URL,
			// nothing is written for the bullet.
			if (Bullet == ColumnChartBulletTypes.Custom && !string.IsNullOrEmpty(BulletUrl))
			{
				XmlNode bullet = xmlDoc.CreateElement("bullet");
				bullet.InnerText = BulletUrl;
				rootNode.AppendChild(bullet);
			}

			if (BulletSize != defaultValues.BulletSize)
			{
				XmlNode bulletSize = xmlDoc.CreateElement("bullet_size");
				bulletSize.InnerText = BulletSize.ToString();
				rootNode.AppendChild(bulletSize);
			}

			if (BulletColor != defaultValues.BulletColor)
			{
				XmlNode bulletColor = xmlDoc.CreateElement("bullet_color");
				bulletColor.InnerText = System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(BulletColor.ToArgb()));
				rootNode.AppendChild(bulletColor);
			}

			if (VisibleInLegend != defaultValues.VisibleInLegend)
			{
				XmlNode visibleInLegendNode = xmlDoc.CreateElement("visible_in_legend");
				// Lowercased so that false is written as "false", not "False".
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
			// Assigning the value to itself while tracking marks it as changed, so it is written
			// even if it was set before tracking began.
			ForeColor = ForeColor;
			// Marks every ViewState entry dirty, so settings assigned before tracking are saved as
			// well, not just later changes.
			ViewState.SetDirty(true);
			// The Triplet order here (base, Items, GradientFillColors) must match the order read
			// back in LoadFromViewState.
			return new Triplet(base.SaveViewState(), Items.SaveViewState(), GradientFillColors.SaveViewState());
		}

		/// <summary>
		/// Loads the state of the control's public settable properties from a single object.
		/// </summary>
		/// <param name="savedState">Object containing all control settings.</param>
		public void LoadFromViewState(object savedState)
		{
            // Null saved state leaves all properties and both collections unchanged.
            if (savedState != null)
            {
                // The cast expects the Triplet built by GetViewState. Its parts are read in the
                // same order: base, items, then gradient colors.
                Triplet state = (Triplet)savedState;
                //base
                base.LoadViewState(state.First);
                //items
                Items.LoadViewState(state.Second);
                //gradient fill colors
                GradientFillColors.LoadViewState(state.Third);
            }
		}
		#endregion

		#region component lifecycle methods

		/// <summary>
		/// Overriden <c>LoadViewState</c>.
		/// </summary>
		protected override void LoadViewState(object savedState)
		{
			// Both page state and chart-carried state go through the same Triplet format.
			LoadFromViewState(savedState);
		}

		/// <summary>
		/// Clears and initializes <c>Items</c> in <c>PerformDataBinding</c> method.
		/// </summary>
		/// <param name="data">Enumerable data.</param>
		protected override void PerformDataBinding(System.Collections.IEnumerable data)
		{
			// Binding happens only at run time, with data and both the value and series ID fields
			// present. Otherwise Items is left as it was, not cleared.
			if (!DesignMode && data != null && !string.IsNullOrEmpty(DataValueField) && !string.IsNullOrEmpty(DataSeriesItemIDField))
			{
				base.PerformDataBinding(data);

				// Each bind replaces the items rather than appending to them.
				Items.Clear();
				foreach (object row in data)
				{
					ColumnChartValuesDataItem item = new ColumnChartValuesDataItem();

					if (!string.IsNullOrEmpty(DataSeriesItemIDField))
					{
						item.SeriesItemID = DataBinder.GetPropertyValue(row, DataSeriesItemIDField, null);
					}

					// This lookup is not wrapped, so a row without the value field stops the whole
					// bind.
					item.Value = DataBinder.GetPropertyValue(row, DataValueField);

					if (!string.IsNullOrEmpty(DataColorField))
					{
						// GetPropertyValue throws HttpException when the row has no such property.
						// Catching it skips only that field for that row. Only HttpException is
						// caught; parse errors still propagate.
						try
						{
							// The string overload returns an empty string for null or DBNull, and
							// FromHtml maps an empty string to Color.Empty.
							item.Color = ColorTranslator.FromHtml(DataBinder.GetPropertyValue(row, DataColorField, null));
						}
						catch (HttpException) { }
					}

					if (!string.IsNullOrEmpty(DataGradientFillColorsField))
					{
						try
						{
							item.GradientFillColors = new ColorCollection(DataBinder.GetPropertyValue(row, DataGradientFillColorsField, null));
						}
						catch (HttpException) { }
					}

					if (!string.IsNullOrEmpty(DataStartValueField))
					{
						try 
						{
							object p = DataBinder.GetPropertyValue(row, DataStartValueField);
						
							// An empty string, null or DBNull leaves StartValue unset. Strings are
							// parsed with the current culture.
							if (p is string)
							{
								if (p.ToString().Length > 0) { item.StartValue = decimal.Parse(p.ToString()); }
							}
							else if (p != null && !(p is DBNull))
							{
								item.StartValue = Convert.ToDecimal(p);
							}
						}
						catch (HttpException) { }
					}

					if (!string.IsNullOrEmpty(DataUrlField))
					{
						try
						{
							item.Url = DataBinder.GetPropertyValue(row, DataUrlField, null);
						}
						catch (HttpException) { }
					}

					if (!string.IsNullOrEmpty(DataBulletField))
					{
						try
						{
							string bullet = DataBinder.GetPropertyValue(row, DataBulletField, null);
							// The text must match an enum member name exactly, since Enum.Parse
							// here is case sensitive. For example, "Round" works but "round"
							// throws.
							if (bullet.Length > 0) { item.Bullet = (ColumnChartBulletTypes)Enum.Parse(typeof(ColumnChartBulletTypes), bullet); }
						}
						catch (HttpException) { }
					}

					if (!string.IsNullOrEmpty(DataBulletUrlField))
					{
						try
						{
							item.BulletUrl = DataBinder.GetPropertyValue(row, DataBulletUrlField, null);
						}
						catch (HttpException) { }
					}

					if (!string.IsNullOrEmpty(DataBulletColorField))
					{
						try
						{
							item.BulletColor = ColorTranslator.FromHtml(DataBinder.GetPropertyValue(row, DataBulletColorField, null));
						}
						catch (HttpException) { }
					}

					if (!string.IsNullOrEmpty(DataBulletSizeField))
					{
						try 
						{
							object p = DataBinder.GetPropertyValue(row, DataBulletSizeField);

							// An empty string, null or DBNull leaves BulletSize unset. Other
							// values are converted to int.
							if (p is string)
							{
								if (p.ToString().Length > 0) { item.BulletSize = int.Parse(p.ToString()); }
							}
							else if (p != null && !(p is DBNull))
							{
								item.BulletSize = Convert.ToInt32(p);
							}
						}
						catch (HttpException) { }
					}

					if (!string.IsNullOrEmpty(DataDescriptionField))
					{
						try
						{
							item.Description = DataBinder.GetPropertyValue(row, DataDescriptionField, null);
						}
						catch (HttpException) { }
					}

					// Items are added in the order the data source enumerates them.
					Items.Add(item);
				}
			}
		}

		/// <summary>
		/// Overriden <c>SaveViewState</c>.
		/// </summary>
		protected override object SaveViewState()
		{
			// Routes page saving through GetViewState, so every setting is written, not only those
			// changed after tracking.
			return GetViewState();
		}
		#endregion
	}
}
