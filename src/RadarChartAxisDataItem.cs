/*
 * Describes one axis of a radar chart: an id, display text and optional line width, color,
 * opacity, fill color and fill opacity, written out as an axis XML element by GetXml. The shorter
 * constructors chain to the seven-argument one, leaving numbers null and colors Color.Empty.
 * GetXml leaves out the attribute for each such unset value, so null and Empty mean "not
 * specified".
 */
using System.Xml;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI.WebControls;

namespace alvaTro
{
    public class RadarChartAxisDataItem
    {
		private int? _width;
        private Color _color;
		private byte? _alpha;

		private Color _fill_color;
		private byte? _fill_alpha;

        private string _id;
        private string _value;


        /// <summary>
        /// Id and value stay null here, so Value reads null until one of them is set.
        /// </summary>
        public RadarChartAxisDataItem()
        {
            _color = Color.Empty;
            _fill_color = Color.Empty;
        }

        /// <summary>
        /// The id doubles as the display text.
        /// </summary>
        public RadarChartAxisDataItem(string id) :
            this(id, id)
        {
        }

        /// <summary>
        /// Width and both alphas stay null and both colors Color.Empty, so only xid and the text
        /// reach the XML.
        /// </summary>
        public RadarChartAxisDataItem(string id, string value) :
            this(id, value, null, Color.Empty, null, Color.Empty, null)
        {
        }

        public RadarChartAxisDataItem(string id, string value, int? width, Color color, byte? alpha, Color fill_color, byte? fill_alpha)
        {
            _id = id;
            _value = value;
            _width = width;
            _color = color;
            _alpha = alpha;
            _fill_color = fill_color;
            _fill_alpha = fill_alpha;
        }

        /// <summary>
        /// An empty color string becomes Color.Empty through FromHtml, so that color is then left
        /// out of the XML.
        /// </summary>
        public RadarChartAxisDataItem(string id, string value, int? width, string color_string, byte? alpha, string fill_color_string, byte? fill_alpha) : 
            this(id, value, width, System.Drawing.ColorTranslator.FromHtml(color_string), alpha, System.Drawing.ColorTranslator.FromHtml(fill_color_string), fill_alpha)
        {
        }

        public XmlNode GetXml(XmlDocument xmlDoc)
        {
            XmlElement axis = xmlDoc.CreateElement("axis");

            // xid is written in every case; it is the key graph values use to refer to this axis.
            XmlAttribute xid = xmlDoc.CreateAttribute("xid");
            xid.Value = AxisItemID;
            axis.Attributes.Append(xid);

            if (Width != null)
            {
                XmlAttribute width = xmlDoc.CreateAttribute("width");
                width.Value = Width.ToString();
                axis.Attributes.Append(width);
            }

            if (Color != Color.Empty)
            {
                XmlAttribute color = xmlDoc.CreateAttribute("color");
                // Rebuilding from the ARGB value drops the color's name, so ToHtml gives hex:
                // Color.Red yields "#FF0000" rather than "Red". ToHtml carries no alpha, so
                // opacity has its own alpha attribute.
                color.Value = System.Drawing.ColorTranslator.ToHtml(Color.FromArgb(Color.ToArgb()));
                axis.Attributes.Append(color);
            }

            if (Alpha != null)
            {
                XmlAttribute alpha = xmlDoc.CreateAttribute("alpha");
                alpha.Value = Alpha.ToString();
                axis.Attributes.Append(alpha);
            }

            if (FillColor != Color.Empty)
            {
                XmlAttribute fill_color = xmlDoc.CreateAttribute("fill_color");
                // Same hex conversion as the line color; fill opacity goes separately into
                // fill_alpha.
                fill_color.Value = System.Drawing.ColorTranslator.ToHtml(Color.FromArgb(FillColor.ToArgb()));
                axis.Attributes.Append(fill_color);
            }

            if (FillAlpha != null)
            {
                XmlAttribute fill_alpha = xmlDoc.CreateAttribute("fill_alpha");
                fill_alpha.Value = FillAlpha.ToString();
                axis.Attributes.Append(fill_alpha);
            }

            // Value falls back to the id when no display text was set.
            axis.InnerText = Value;

            return axis;
        }

		#region public properties

		/// <summary>
		/// The opacity of the axis line.
		/// </summary>
		[Description("The opacity of the axis.")]
        public byte? Alpha
		{
            get
			{
                return this._alpha;
			}
            set
			{
                this._alpha = value;
			}
        }

		/// <summary>
		/// Axis item id
		/// </summary>
		[Description("Axis item ID. Used as key for values in graphs")]
        public string AxisItemID
		{
			get
			{
				return this._id;
			}
			set
			{
				this._id = value;
			}
		}

		/// <summary>
		/// Axis color
		/// </summary>
		[Description("The color of the axis.")]
		[DefaultValue(typeof(Color), "")]
		[TypeConverter(typeof(WebColorConverter))]
        public Color Color
		{
            get
			{
                return this._color;
			}
            set
			{
                this._color = value;
			}
        }

		/// <summary>
		/// The opacity of the flll color.
		/// </summary>
		[Description("The opacity of the fill.")]
        public byte? FillAlpha
		{
            get
			{
                return this._fill_alpha;
			}
            set
			{
                this._fill_alpha = value;
			}
        }

		/// <summary>
		/// Color of the fill.
		/// </summary>
		[Description("The color of the fill.")]
		[DefaultValue(typeof(Color), "")]
		[TypeConverter(typeof(WebColorConverter))]
        public Color FillColor
		{
            get
			{
                return this._fill_color;
			}
            set
			{
                this._fill_color = value;
			}
        }

		/// <summary>
		/// Value of the axis item, that is displayed to the user
		/// </summary>
		[Description("Value of the axis item. Used as text displayed to the user.")]
		public string Value
		{
			get
			{
				// Only null falls back to the id; an empty string is returned as it is.
				return this._value == null ? this._id : this._value;
			}
			set
			{
				this._value = value;
			}
		}

		/// <summary>
		/// Axis Line Width
		/// </summary>
		[Description("Axis width")]
        public int? Width
		{
            get
			{
                return this._width;
			}
            set
			{
                this._width = value;
			}
        }
		#endregion
    }
}
