/*
 * Holds one point of a radar chart series: the axis id it belongs to, its value, an optional click
 * link, bullet settings and a description. GetXml writes it as a value element. The xid attribute
 * and the text are always written, and each other attribute is added only when set: a non-empty
 * string, a non-null size, a color other than Color.Empty, or a bullet type other than NotSet. The
 * point is tied to an axis only through the xid string.
 */
using System.Xml;
using System.ComponentModel;
using System;
using System.Web;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;


namespace alvaTro
{
    /// <summary>
    /// Data for RadarChart Values (one item i.e. triangle corner)
    /// </summary>
    public class RadarChartValuesDataItem
    {
        private string _axis_item_id;
        private RadarChartBulletTypes _bullet;
        private Color _bullet_color;
        private int? _bullet_size;
        private string _bullet_url;
        private string _description;
        private string _url;
        /// <summary>
        /// Kept as object so any value can be stored; GetXml turns it into text with en-US number
        /// formatting.
        /// </summary>
        private object _value;

        /// <summary>
        /// Default constructor
        /// </summary>
        public RadarChartValuesDataItem()
        {

        }

        /// <summary>
        /// Overloading constructor - only axis_item_id and value parameters given
        /// </summary>
        /// <param name="axis_item_id">axis item id</param>
        /// <param name="value">value</param>
        public RadarChartValuesDataItem(string axis_item_id, object value) :
            this(axis_item_id, value, null, RadarChartBulletTypes.NotSet, null, Color.Empty, null, null)
        {
        }

        /// <summary>
        /// Overloading constructor - all parameters given
        /// </summary>
        /// <param name="axis_item_id">axis item id</param>
        /// <param name="value">value</param>
        /// <param name="url">clickable url</param>
        /// <param name="bullet">bullet type</param>
        /// <param name="bullet_url">bullet url</param>
        /// <param name="bullet_color">bullet color</param>
        /// <param name="bullet_size">bullet size</param>
        /// <param name="description">description</param>
        public RadarChartValuesDataItem(string axis_item_id, object value, string url,
            RadarChartBulletTypes bullet, string bullet_url, Color bullet_color, int? bullet_size, string description)
        {
            // Arguments are stored as given with no checks; null or empty optional values only
            // cause GetXml to leave out the matching attributes.
            _axis_item_id = axis_item_id;
            _value = value;
            _url = url;
            _bullet = bullet;
            _bullet_url = bullet_url;
            _bullet_color = bullet_color;
            _bullet_size = bullet_size;
            _description = description;
        }

        /// <summary>
        /// Returns xml representation
        /// </summary>
        /// <param name="xmlDoc">XML owner</param>
        /// <returns>XML representation of graph point</returns>
        public XmlNode GetXml(XmlDocument xmlDoc)
        {
            XmlElement value = xmlDoc.CreateElement("value");

            XmlAttribute xid = xmlDoc.CreateAttribute("xid");
            xid.Value = AxisItemID;
            value.Attributes.Append(xid);

            if (!string.IsNullOrEmpty(Url))
            {
                XmlAttribute url = xmlDoc.CreateAttribute("url");
                url.Value = Url;
                value.Attributes.Append(url);
            }

            // Custom is handled separately below because its bullet value is a URL, not a shape
            // keyword; NotSet writes no bullet attribute.
            if (Bullet != RadarChartBulletTypes.NotSet && Bullet != RadarChartBulletTypes.Custom)
            {
                XmlAttribute bullet = xmlDoc.CreateAttribute("bullet");

                switch (this.Bullet)
                {
                    case RadarChartBulletTypes.Square:
                        bullet.Value = "square";
                        break;
                    case RadarChartBulletTypes.Round:
                        bullet.Value = "round";
                        break;
                    case RadarChartBulletTypes.SquareOutlined:
                        bullet.Value = "square_outlined";
                        break;
                    case RadarChartBulletTypes.RoundOutlined:
                        bullet.Value = "round_outlined";
                        break;
                    case RadarChartBulletTypes.SquareOutline:
                        bullet.Value = "square_outline";
                        break;
                    case RadarChartBulletTypes.RoundOutline:
                        bullet.Value = "round_outline";
                        break;
                    // Any other enum value falls back to "square".
                    default:
                        bullet.Value = "square";
                        break;
                }

                value.Attributes.Append(bullet);
            }

            // Custom uses the same "bullet" attribute name as the built-in shapes but writes
            // BulletUrl into it; a Custom point without a URL gets no bullet attribute at all.
            if (this.Bullet == RadarChartBulletTypes.Custom && !string.IsNullOrEmpty(BulletUrl))
            {
                XmlAttribute bullet_url = xmlDoc.CreateAttribute("bullet");
                bullet_url.Value = this.BulletUrl;
                value.Attributes.Append(bullet_url);
            }

            if (BulletColor != Color.Empty)
            {
                XmlAttribute bullet_color = xmlDoc.CreateAttribute("bullet_color");
                // Rebuilt from ARGB so ToHtml writes hex, for example "#0000FF" for Color.Blue;
                // the color's alpha is not written.
                bullet_color.Value = ColorTranslator.ToHtml(Color.FromArgb(BulletColor.ToArgb()));
                value.Attributes.Append(bullet_color);
            }

            // A null size leaves bullet_size out.
            if (this.BulletSize != null)
            {
                XmlAttribute bullet_size = xmlDoc.CreateAttribute("bullet_size");
                bullet_size.Value = BulletSize.ToString();
                value.Attributes.Append(bullet_size);
            }

            if (!string.IsNullOrEmpty(Description))
            {
                XmlAttribute description = xmlDoc.CreateAttribute("description");
                description.Value = Description;
                value.Attributes.Append(description);
            }

            // Fixed en-US formatting keeps '.' as the decimal separator whatever the server
            // culture, so 2.5m becomes "2.5" and not "2,5". Convert.ChangeType needs a value that
            // is already a string or is IConvertible, such as a number; any other object makes it
            // throw.
            value.InnerText = (string)Convert.ChangeType(Value, typeof(string), CultureInfo.GetCultureInfo("en-US").NumberFormat);

            return value;
        }

        #region public properties
        /// <summary>
        /// Axis item id
        /// </summary>
        public string AxisItemID
        {
            get
            {
                return this._axis_item_id;
            }
            set
            {
                this._axis_item_id = value;
            }
        }

        /// <summary>
        /// Bullet
        /// </summary>
        public RadarChartBulletTypes Bullet
        {
            get
            {
                // GetXml treats NotSet as "no bullet" and Custom as "use BulletUrl"; every other
                // value maps to a shape keyword.
                return this._bullet;
            }
            set
            {
                this._bullet = value;
            }
        }

        /// <summary>
        /// Bullet Color
        /// </summary>
        public Color BulletColor
        {
            get
            {
                // Color.Empty, the default, leaves bullet_color out.
                return this._bullet_color;
            }
            set
            {
                this._bullet_color = value;
            }
        }

        /// <summary>
        /// Bullet Size
        /// </summary>
        public int? BulletSize
        {
            get
            {
                return this._bullet_size;
            }
            set
            {
                this._bullet_size = value;
            }
        }

        /// <summary>
        /// Bullet URL
        /// </summary>
        public string BulletUrl
        {
            get
            {
                // Read by GetXml only when Bullet is Custom; otherwise it is ignored.
                return this._bullet_url;
            }
            set
            {
                this._bullet_url = value;
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get
            {
                // Written only when not null or empty.
                return this._description;
            }
            set
            {
                this._description = value;
            }
        }

        /// <summary>
        /// Clickable url for the graph point
        /// </summary>
        public string Url
        {
            get
            {
                // Written as the url attribute only when not null or empty.
                return this._url;
            }
            set
            {
                this._url = value;
            }
        }

        /// <summary>
        /// Value (Y axis)
        /// </summary>
        [TypeConverter(typeof(DecimalConverter))]
        public object Value
        {
            get
            {
                // The DecimalConverter attribute lets the property grid turn typed text into a
                // decimal, but code may assign any object.
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }

        #endregion
    }
}
