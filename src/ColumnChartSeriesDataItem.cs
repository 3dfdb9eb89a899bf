using System.ComponentModel;
using System.Drawing;
using System.Web.UI.WebControls;
using System.Xml;

namespace alvaTro
{
    /// <summary>
    /// Series (X axis) item of a column chart.
    /// </summary>
    public class ColumnChartSeriesDataItem
    {
        #region Private Fields
        private byte? _background_alpha;
        private Color _background_color;
        private string _series_item_id;
        private string _value;
        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        public ColumnChartSeriesDataItem()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ColumnChartSeriesDataItem(string series_item_id, string value)
            : this(series_item_id, value, Color.Empty, null)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        public ColumnChartSeriesDataItem(string series_item_id, string value, Color background_color, byte? background_alpha)
        {
            this._series_item_id = series_item_id;
            this._value = value;
            this._background_color = background_color;
            this._background_alpha = background_alpha;
        }

        #region Public Methods

        /// <summary>
        /// Returns the XML of this series item
        /// </summary>
        public XmlNode GetXml(XmlDocument xmlDoc)
        {
            // The element shares the name "value" with the graph value items; here it carries the
            // series item.
            XmlElement root = xmlDoc.CreateElement("value");

            // xid is left out when the ID is null or empty.
            if (!string.IsNullOrEmpty(SeriesItemID))
            {
                XmlAttribute id = xmlDoc.CreateAttribute("xid");
                id.Value = SeriesItemID;
                root.Attributes.Append(id);
            }

            // Color.Empty marks an unset background, so no attribute is written for it.
            if (BackgroundColor != Color.Empty)
            {
                XmlAttribute bg_color = xmlDoc.CreateAttribute("bg_color");
                // FromArgb(ToArgb()) drops the colour's name, so ToHtml writes hex rather than a
                // colour name.
                bg_color.Value = ColorTranslator.ToHtml(Color.FromArgb(BackgroundColor.ToArgb()));
                root.Attributes.Append(bg_color);
            }

            // The alpha is written whenever it is set, including 0.
            if (BackgroundAlpha != null)
            {
                XmlAttribute bg_alpha = xmlDoc.CreateAttribute("bg_alpha");
                bg_alpha.Value = BackgroundAlpha.ToString();
                root.Attributes.Append(bg_alpha);
            }

            // InnerText escapes markup characters in the text.
            root.InnerText = Value;
            return root;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Opacity of the background of this series item
        /// </summary>
        [Description("Opacity of the background of this series item")]
        public byte? BackgroundAlpha
        {
            get { return _background_alpha; }
            set { _background_alpha = value; }
        }

        /// <summary>
        /// Color of the background of this series item
        /// </summary>
        [Description("Color of the background of this series item"),
        TypeConverter(typeof(WebColorConverter)),
        DefaultValue(typeof(Color), "")]
        public Color BackgroundColor
        {
            get { return _background_color; }
            set { _background_color = value; }
        }

        /// <summary>
        /// Series item ID, the key of the graphs' values
        /// </summary>
        [Description("Series item ID, the key of the graphs' values")]
        public string SeriesItemID
        {
            get { return _series_item_id; }
            set { _series_item_id = value; }
        }

        /// <summary>
        /// Series item text shown on the X axis
        /// </summary>
        [Description("Series item text shown on the X axis")]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        #endregion
    }
}
