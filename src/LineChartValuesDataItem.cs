/*
 * Holds one point of a line chart graph: the id of the series item it belongs to, its value, and
 * an optional link, popup description and bullet styling. The constructors only copy arguments
 * into fields, and the shorter constructor passes null, NotSet or Color.Empty for every option.
 * The properties read and write those fields without checks. GetXml turns the item into a "value"
 * element whose text is the value and whose attributes appear only for options that are set, so an
 * item built from just an id and a value becomes an element like <value xid="jan">120</value>.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;

namespace alvaTro
{
    /// <summary>
    /// Value data item of a line chart graph.
    /// </summary>
    public class LineChartValuesDataItem
    {
        #region Private Fields
        private LineChartBulletTypes _bullet;
        private Color _bullet_color;
        private int? _bullet_size;
        private string _bullet_url;
        private string _description;
        private string _series_item_id;
        private string _url;
        /// <summary>
        /// Kept as object so that any number type can be stored; GetXml converts it to text with
        /// en-US number formatting, so a decimal 95.5 is written as "95.5" whatever the current
        /// culture is.
        /// </summary>
        private object _value;
        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        public LineChartValuesDataItem()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public LineChartValuesDataItem(string series_item_id, object value)
            : this(series_item_id, value, null, LineChartBulletTypes.NotSet, null, Color.Empty, null, null)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        public LineChartValuesDataItem(string series_item_id, object value, string url, LineChartBulletTypes bullet,
            string description, Color bullet_color, int? bullet_size, string bullet_url)
        {
            // Arguments are stored as given, with no validation; null, NotSet, Color.Empty and a
            // null size each mean that GetXml leaves the matching attribute out.
            this._series_item_id = series_item_id;
            this._value = value;
            this._url = url;
            this._bullet = bullet;
            this._description = description;
            this._bullet_color = bullet_color;
            this._bullet_size = bullet_size;
            this._bullet_url = bullet_url;
        }

        #region Public Methods

        /// <summary>
        /// Returns the XML of this value
        /// </summary>
        public XmlNode GetXml(XmlDocument xmlDoc)
        {
            XmlElement root = xmlDoc.CreateElement("value");

            // The xid attribute is written unconditionally, and it carries the same id as the
            // series entry, as "jan" does in both the series and graph values.
            XmlAttribute id = xmlDoc.CreateAttribute("xid");
            id.Value = SeriesItemID;
            root.Attributes.Append(id);

            // An empty url counts as unset, the same as null.
            if (!string.IsNullOrEmpty(Url))
            {
                XmlAttribute url = xmlDoc.CreateAttribute("url");
                url.Value = Url;
                root.Attributes.Append(url);
            }

            // NotSet writes no bullet attribute and Custom is handled in the next block, so this
            // branch covers only the named shapes, each mapped to a lower-case name such as
            // RoundOutlined to "round_outlined".
            if (Bullet != LineChartBulletTypes.NotSet && Bullet != LineChartBulletTypes.Custom)
            {
                XmlAttribute bullet = xmlDoc.CreateAttribute("bullet");

                switch (Bullet)
                {
                    case LineChartBulletTypes.Square:
                        bullet.Value = "square";
                        break;
                    case LineChartBulletTypes.Round:
                        bullet.Value = "round";
                        break;
                    case LineChartBulletTypes.SquareOutlined:
                        bullet.Value = "square_outlined";
                        break;
                    case LineChartBulletTypes.RoundOutlined:
                        bullet.Value = "round_outlined";
                        break;
                    case LineChartBulletTypes.SquareOutline:
                        bullet.Value = "square_outline";
                        break;
                    case LineChartBulletTypes.RoundOutline:
                        bullet.Value = "round_outline";
                        break;
                    // Any other enum value falls back to "square".
                    default:
                        bullet.Value = "square";
                        break;
                }
                root.Attributes.Append(bullet);
            }
            // A Custom bullet reuses the same "bullet" attribute to carry BulletUrl; when the
            // bullet is Custom but BulletUrl is empty, no bullet attribute is written at all.
            if (Bullet == LineChartBulletTypes.Custom && !string.IsNullOrEmpty(BulletUrl))
            {
                XmlAttribute bullet = xmlDoc.CreateAttribute("bullet");
                bullet.Value = BulletUrl;
                root.Attributes.Append(bullet);
            }

            if (BulletColor != Color.Empty)
            {
                XmlAttribute bullet_color = xmlDoc.CreateAttribute("bullet_color");
                // Rebuilding the color from its ARGB value drops any known-color name, so ToHtml
                // writes hex such as "#FF0000" for Color.Red instead of a color name; ToHtml
                // leaves the alpha channel out of its output.
                bullet_color.Value = System.Drawing.ColorTranslator.ToHtml(Color.FromArgb(BulletColor.ToArgb()));
                root.Attributes.Append(bullet_color);
            }

            // A null size writes nothing; otherwise the integer is written as plain digits, so 7
            // becomes bullet_size="7".
            if (BulletSize != null)
            {
                XmlAttribute bulletSize = xmlDoc.CreateAttribute("bullet_size");
                bulletSize.Value = BulletSize.ToString();
                root.Attributes.Append(bulletSize);
            }

            // An empty description is treated like a null one and omitted.
            if (!string.IsNullOrEmpty(Description))
            {
                XmlAttribute description = xmlDoc.CreateAttribute("description");
                description.Value = Description;
                root.Attributes.Append(description);
            }

            // The text content is set after all attributes; the en-US number format keeps the
            // decimal separator a period.
            root.InnerText = (string)Convert.ChangeType(Value, typeof(string), System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat);
            return root;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Item bullet type
        /// </summary>
        [Description("Item bullet type")]
        public LineChartBulletTypes Bullet
        {
            get { return _bullet; }
            set { _bullet = value; }
        }

        /// <summary>
        /// Item bullet color
        /// </summary>
        [Description("Item bullet color")]
        public Color BulletColor
        {
            get { return _bullet_color; }
            set { _bullet_color = value; }
        }

        /// <summary>
        /// Item bullet size
        /// </summary>
        [Description("Item bullet size")]
        public int? BulletSize
        {
            get { return _bullet_size; }
            set { _bullet_size = value; }
        }

        /// <summary>
        /// URL of the custom item bullet
        /// </summary>
        [Description("URL of the custom item bullet")]
        public string BulletUrl
        {
            get { return _bullet_url; }
            set { _bullet_url = value; }
        }

        /// <summary>
        /// you get popup instead of link
        /// </summary>
        [Description("Description of the item, shown in a popup")]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Item ID from series
        /// </summary>
        [Description("Item ID from series")]
        public string SeriesItemID
        {
            get { return _series_item_id; }
            set { _series_item_id = value; }
        }

        /// <summary>
        /// URL for this item. Will override url from graph settings if set
        /// </summary>
        [Description("URL for this item")]
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// Value for this item of series. It must be set
        /// </summary>
        [Description("Value for this item of series")]
        [TypeConverter(typeof(DecimalConverter))]
        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }
        #endregion
    }
}
