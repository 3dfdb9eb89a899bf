/*
 * Holds one X-axis series entry of a line chart, with optional event settings tied to it, and
 * writes it out as a value XML element. Each setting is a plain field behind a property. GetXml
 * emits an attribute only for settings that differ from their unset state (null or empty strings,
 * Color.Empty, null alpha, false ForceShow), and it puts the Value text inside the element. Items
 * made with the two-argument constructor therefore produce only the xid attribute and the text.
 */
using System.ComponentModel;
using System.Drawing;
using System.Web.UI.WebControls;
using System.Xml;

namespace alvaTro
{
    /// <summary>
    /// Series (X axis) item of a line chart, with its optional event
    /// </summary>
    public class LineChartSeriesDataItem
    {
        /// <summary>
        /// GetXml tests each field against its unset state: null strings, false, Color.Empty and
        /// null alpha. default(Color) equals Color.Empty, so the default constructor also leaves
        /// the colors unset.
        /// </summary>
        private string _series_item_id;
        private string _value;
        private bool _force_show;
        private string _event_start_id;
        private string _event_end_id;
        private Color _event_text_color;
        private string _event_description;
        private Color _event_color;
        private byte? _event_alpha;

        /// <summary>
        /// Default constructor
        /// </summary>
        public LineChartSeriesDataItem()
        {
        }

        /// <summary>
        /// Constructor with series item ID and value
        /// </summary>
        public LineChartSeriesDataItem(string series_item_id, string value)
            : this(series_item_id, value, false, null, null, Color.Empty, null, Color.Empty, null)
        {
        }

        /// <summary>
        /// Constructor with all properties
        /// </summary>
        public LineChartSeriesDataItem(string series_item_id, string value, bool force_show, string event_start_id, string event_end_id,
            Color event_text_color, string event_description, Color event_color, byte? event_alpha)
        {
            // Values are stored as given, with no validation; null strings and Color.Empty simply
            // leave the matching attribute out of the XML.
            _series_item_id = series_item_id;
            _value = value;
            _force_show = force_show;
            _event_start_id = event_start_id;
            _event_end_id = event_end_id;
            _event_text_color = event_text_color;
            _event_description = event_description;
            _event_color = event_color;
            _event_alpha = event_alpha;
        }

        /// <summary>
        /// Returns the series item as XML node
        /// </summary>
        public XmlNode GetXml(XmlDocument xmlDoc)
        {
            // Attributes are appended in the order of the checks below, so their serialized order
            // is fixed: xid, show, event_start, event_end, event_text_color, event_description,
            // event_color, event_alpha.
            XmlElement value = xmlDoc.CreateElement("value");

            if (!string.IsNullOrEmpty(SeriesItemID))
            {
                XmlAttribute xid = xmlDoc.CreateAttribute("xid");
                xid.Value = SeriesItemID;
                value.Attributes.Append(xid);
            }

            // Only true is written; false is the default when the attribute is absent, so no show
            // attribute appears for it.
            if (ForceShow)
            {
                XmlAttribute show = xmlDoc.CreateAttribute("show");
                show.Value = "true";
                value.Attributes.Append(show);
            }

            if (!string.IsNullOrEmpty(EventStartID))
            {
                XmlAttribute event_start = xmlDoc.CreateAttribute("event_start");
                event_start.Value = EventStartID;
                value.Attributes.Append(event_start);
            }

            if (!string.IsNullOrEmpty(EventEndID))
            {
                XmlAttribute event_end = xmlDoc.CreateAttribute("event_end");
                event_end.Value = EventEndID;
                value.Attributes.Append(event_end);
            }

            // Passing the color through ToArgb and FromArgb drops its known-color name, so ToHtml
            // yields hex rather than a name; for example, Color.Red gives "#FF0000" instead of
            // "Red". The alpha channel is not part of the output.
            if (EventTextColor != Color.Empty)
            {
                XmlAttribute event_text_color = xmlDoc.CreateAttribute("event_text_color");
                event_text_color.Value = ColorTranslator.ToHtml(Color.FromArgb(EventTextColor.ToArgb()));
                value.Attributes.Append(event_text_color);
            }

            if (!string.IsNullOrEmpty(EventDescription))
            {
                XmlAttribute event_description = xmlDoc.CreateAttribute("event_description");
                event_description.Value = EventDescription;
                value.Attributes.Append(event_description);
            }

            // Uses the same hex conversion as the text color; for example, Color.Blue becomes
            // "#0000FF".
            if (EventColor != Color.Empty)
            {
                XmlAttribute event_color = xmlDoc.CreateAttribute("event_color");
                event_color.Value = ColorTranslator.ToHtml(Color.FromArgb(EventColor.ToArgb()));
                value.Attributes.Append(event_color);
            }

            // The byte is printed as plain decimal digits; for example, 50 gives event_alpha="50".
            if (EventAlpha != null)
            {
                XmlAttribute event_alpha = xmlDoc.CreateAttribute("event_alpha");
                event_alpha.Value = EventAlpha.ToString();
                value.Attributes.Append(event_alpha);
            }

            // The text is set after the attributes; it is the label shown on the X axis, while xid
            // is the key that the graphs' values refer to.
            value.InnerText = Value;

            return value;
        }

        #region public properties

        /// <summary>
        /// Opacity of the event
        /// </summary>
        [Description("Opacity of the event [0-100]")]
        public byte? EventAlpha
        {
            get { return _event_alpha; }
            set { _event_alpha = value; }
        }

        /// <summary>
        /// Color of the event
        /// </summary>
        [Description("Color of the event"), TypeConverter(typeof(WebColorConverter)), DefaultValue(typeof(Color), "")]
        public Color EventColor
        {
            get { return _event_color; }
            set { _event_color = value; }
        }

        /// <summary>
        /// Description of the event
        /// </summary>
        [Description("Description of the event")]
        public string EventDescription
        {
            get { return _event_description; }
            set { _event_description = value; }
        }

        /// <summary>
        /// Series item ID at which the event ends
        /// </summary>
        [Description("Series item ID at which the event ends")]
        public string EventEndID
        {
            get { return _event_end_id; }
            set { _event_end_id = value; }
        }

        /// <summary>
        /// Series item ID at which the event starts
        /// </summary>
        [Description("Series item ID at which the event starts")]
        public string EventStartID
        {
            // Written as the event_start attribute only when it is non-empty.
            get { return _event_start_id; }
            set { _event_start_id = value; }
        }

        /// <summary>
        /// Text color of the event
        /// </summary>
        [Description("Text color of the event"), TypeConverter(typeof(WebColorConverter)), DefaultValue(typeof(Color), "")]
        public Color EventTextColor
        {
            get { return _event_text_color; }
            set { _event_text_color = value; }
        }

        /// <summary>
        /// If set to true the series item is always shown on the X axis
        /// </summary>
        [Description("If set to true the series item is always shown on the X axis"), DefaultValue(false)]
        public bool ForceShow
        {
            get { return _force_show; }
            set { _force_show = value; }
        }

        /// <summary>
        /// Series item ID, the key of the graphs' values
        /// </summary>
        [Description("Series item ID, the key of the graphs' values")]
        public string SeriesItemID
        {
            // Written as the xid attribute; a null or empty ID leaves that attribute out.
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
