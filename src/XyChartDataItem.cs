using System;
using System.Xml;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Drawing;

namespace alvaTro
{
    /// <summary>
    /// This class is designed to hold values for a data point needed for the xy chart.
    /// </summary>
    public class XyChartDataItem
    {
        #region private members

        private XyChartBulletTypes _bullet;
        private int? _bullet_size;
        private Byte? _bullet_alpha;
        private Color _bullet_color;
        private object _value;
        private object _x;
        private object _y;
        private string _url;
        private string _bullet_url;
        private string _description;

        #endregion private members

        /// <summary>
        /// Main class constructor.
        /// </summary>
        public XyChartDataItem() { }

        /// <summary>
        /// Overriden constructor.
        /// </summary>
        /// <param name="x">x value of the chart point</param>
        /// <param name="y">y value of the chart point</param>
        public XyChartDataItem(object x, object y)
            : this(x, y, null, XyChartBulletTypes.NotSet, null, null, Color.Empty, null, null, null)
        {
        }

        /// <summary>
        /// Overriden constructor.
        /// </summary>
        /// <param name="x">x value of the chart point</param>
        /// <param name="y">y value of the chart point</param>
        /// <param name="value">bubble size value of the chart point</param>
        public XyChartDataItem(object x, object y, object value)
            : this(x, y, value, XyChartBulletTypes.NotSet, null, null, Color.Empty, null, null, null)
        {
        }

        /// <summary>
        /// Overriden constructor.
        /// </summary>
        /// <param name="x">x value of the chart point</param>
        /// <param name="y">y value of the chart point</param>
        /// <param name="value">bubble size value of the chart point</param>
        /// <param name="bullet">marker type of the chart point</param>
        /// <param name="bullet_url">source path for marker that should be load for this point</param>
        /// <param name="bullet_size">width of marker. if markers used with link, this need to be set</param>
        /// <param name="bullet_color">tint color of point marker</param>
        /// <param name="bullet_alpha">marker alpha value</param>
        /// <param name="url">link for this data point</param>
        /// <param name="description">description text for this data point</param>
        public XyChartDataItem(object x, object y, object value, XyChartBulletTypes bullet, string bullet_url, int? bullet_size, Color bullet_color, Byte? bullet_alpha, string url, string description)
        {
            // Values are stored without checks. A null value, a NotSet bullet or Color.Empty means
            // GetXml leaves the matching attribute out.
            _x = x;
            _y = y;
            _value = value;
            _bullet = bullet;
            _bullet_url = bullet_url;
            _bullet_size = bullet_size;
            _bullet_color = bullet_color;
            _bullet_alpha = bullet_alpha;
            _url = url;
            _description = description;
        }

        /// <summary>
        /// Returns xml node in memory containing its properties.
        /// </summary>
        public XmlNode GetXml(XmlDocument xmlDoc)
        {
            // By default both axes are numeric and durations are given in seconds.
            return GetXml(xmlDoc, XyChartValueDataTypes.Number, XyChartValueDataTypes.Number, "ss");
        }
        
        /// <summary>
        /// Returns xml node in memory containing its properties.
        /// </summary>
        public XmlNode GetXml(XmlDocument xmlDoc, XyChartValueDataTypes xType, XyChartValueDataTypes yType, string durationInputFormat)
        {
            // Builds a point element. x and y are always written, the other attributes only when
            // set, and the description as a CDATA child.
            XmlElement newNode = xmlDoc.CreateElement("point");

            XmlAttribute x = xmlDoc.CreateAttribute("x");
            // A string is written verbatim whatever xType says, so callers can pass values they
            // have already formatted.
            if (this.X is string)
            {
                x.Value = (string)this.X;
            }
            else
            {
                switch (xType)
                {
                    case XyChartValueDataTypes.Number:
                        // en-US keeps a dot as the decimal separator, e.g. 2.5. X must be
                        // IConvertible or ChangeType throws.
                        x.Value = (string)Convert.ChangeType(this.X, typeof(string), System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat);
                        break;
                    case XyChartValueDataTypes.Date:
                        // A Date axis requires X to be a DateTime, or the cast throws. The format
                        // is year-month-day followed by 24-hour time.
                        x.Value = ((DateTime)this.X).ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                    case XyChartValueDataTypes.Duration:
                        // A Duration axis requires a TimeSpan, and durationInputFormat picks the
                        // unit. For 90 seconds, ss gives 90, mm gives 1.5 and hh gives 0.025.
                        // Unknown or null formats fall back to seconds.
                        switch (durationInputFormat)
                        {
                            case "ss": x.Value = ((TimeSpan)this.X).TotalSeconds.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat); break;
                            case "DD": x.Value = ((TimeSpan)this.X).TotalDays.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat); break;
                            case "hh": x.Value = ((TimeSpan)this.X).TotalHours.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat); break;
                            case "mm": x.Value = ((TimeSpan)this.X).TotalMinutes.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat); break;
                            default: x.Value = ((TimeSpan)this.X).TotalSeconds.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat); break;
                        }
                        break;
                    default:
                        // Falls back to the value's own ToString, which for numbers follows the
                        // current culture rather than en-US.
                        x.Value = this.X.ToString();
                        break;
                }
            }
            newNode.Attributes.Append(x);

            XmlAttribute y = xmlDoc.CreateAttribute("y");
            if (this.Y is string)
            {
                y.Value = (string)this.Y;
            }
            else
            {
                // Same rules as for x, using yType and the shared duration format.
                switch (yType)
                {
                    case XyChartValueDataTypes.Number:
                        y.Value = (string)Convert.ChangeType(this.Y, typeof(string), System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat);
                        break;
                    case XyChartValueDataTypes.Date:
                        y.Value = ((DateTime)this.Y).ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                    case XyChartValueDataTypes.Duration:
                        switch(durationInputFormat)
                        {
                            case "ss": y.Value = ((TimeSpan)this.Y).TotalSeconds.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat); break;
                            case "DD": y.Value = ((TimeSpan)this.Y).TotalDays.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat); break;
                            case "hh": y.Value = ((TimeSpan)this.Y).TotalHours.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat); break;
                            case "mm": y.Value = ((TimeSpan)this.Y).TotalMinutes.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat); break;
                            default: y.Value = ((TimeSpan)this.Y).TotalSeconds.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat); break;
                        }
                        break;
                    default:
                        y.Value = this.Y.ToString();
                        break;
                }
            }
            newNode.Attributes.Append(y);

            // The bubble size is written only when set. Unlike x and y, it is always formatted as
            // a number.
            if (Value != null)
            {
                XmlAttribute value = xmlDoc.CreateAttribute("value");
                value.Value = (string)Convert.ChangeType(this.Value, typeof(string), System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat);
                newNode.Attributes.Append(value);
            }

            // NotSet adds no bullet. Custom is written below as its URL under the same attribute
            // name, so at most one bullet attribute appears.
            if ((Bullet != XyChartBulletTypes.NotSet) && (Bullet != XyChartBulletTypes.Custom))
            {
                XmlAttribute bullet = xmlDoc.CreateAttribute("bullet");
                switch (Bullet)
                {
                    case XyChartBulletTypes.Square: bullet.Value = "square"; break;
                    case XyChartBulletTypes.Round: bullet.Value = "round"; break;
                    case XyChartBulletTypes.SquareOutlined: bullet.Value = "square_outlined"; break;
                    case XyChartBulletTypes.RoundOutlined: bullet.Value = "round_outlined"; break;
                    case XyChartBulletTypes.Bubble: bullet.Value = "bubble"; break;
                    case XyChartBulletTypes.SquareOutline: bullet.Value = "square_outline"; break;
                    case XyChartBulletTypes.RoundOutline: bullet.Value = "round_outline"; break;
                    case XyChartBulletTypes.X: bullet.Value = "x"; break;
                    case XyChartBulletTypes.Romb: bullet.Value = "romb"; break;
                    case XyChartBulletTypes.TriangleUp: bullet.Value = "triangle_up"; break;
                    case XyChartBulletTypes.TriangleDown: bullet.Value = "triangle_down"; break;
                    // Reached only by a member with no case above, which is then written as
                    // square.
                    default: bullet.Value = "square"; break;
                }
                newNode.Attributes.Append(bullet);
            }

            // A Custom bullet without a BulletUrl writes no bullet attribute.
            if ((Bullet == XyChartBulletTypes.Custom) && (!string.IsNullOrEmpty(BulletUrl)))
            {
                XmlAttribute bullet = xmlDoc.CreateAttribute("bullet");
                bullet.Value = BulletUrl;
                newNode.Attributes.Append(bullet);
            }

            if (this.BulletColor != Color.Empty)
            {
                XmlAttribute bullet_color = xmlDoc.CreateAttribute("bullet_color");

                // Rebuilt from ARGB so the output is hex such as #FF0000 rather than a color name.
                // The alpha channel is dropped; BulletAlpha carries opacity separately.
                bullet_color.Value = ColorTranslator.ToHtml(Color.FromArgb(this.BulletColor.ToArgb()));
                newNode.Attributes.Append(bullet_color);
            }

            if (BulletSize != null)
            {
                XmlAttribute bullet_size = xmlDoc.CreateAttribute("bullet_size");
                bullet_size.Value = this.BulletSize.ToString();
                newNode.Attributes.Append(bullet_size);
            }

            if (BulletAlpha != null)
            {
                XmlAttribute bullet_alpha = xmlDoc.CreateAttribute("bullet_alpha");
                bullet_alpha.Value = this.BulletAlpha.ToString();
                newNode.Attributes.Append(bullet_alpha);
            }

            if (!string.IsNullOrEmpty(Url))
            {
                XmlAttribute url = xmlDoc.CreateAttribute("url");
                url.Value = Url;
                newNode.Attributes.Append(url);
            }

            if (!string.IsNullOrEmpty(Description))
            {
                // Unlike radar values, the description goes into a CDATA child rather than an
                // attribute, so characters such as < and & are kept without escaping.
                newNode.AppendChild(xmlDoc.CreateCDataSection(Description));
            }

            return newNode;
        }

        #region public properties

        /// <summary>
        /// Marker type of chart point.
        /// </summary>
        public XyChartBulletTypes Bullet
        {
            get { return _bullet; }
            set { _bullet = value; }
        }
        /// <summary>
        /// Marker alpha value.
        /// </summary>
        public Byte? BulletAlpha
        {
            get { return _bullet_alpha; }
            set { _bullet_alpha = value; }
        }
        /// <summary>
        /// Tint color for Marker
        /// </summary>
        public Color BulletColor
        {
            get { return _bullet_color; }
            set { _bullet_color = value; }
        }
        /// <summary>
        /// Marker size
        /// </summary>
        public int? BulletSize
        {
            get { return _bullet_size; }
            set { _bullet_size = value; }
        }
        /// <summary>
        /// Source path for custom image used for markers.
        /// </summary>
        public string BulletUrl
        {
            get { return _bullet_url; }
            set { _bullet_url = value; }
        }
        /// <summary>
        /// Description text for this chart point.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        /// <summary>
        /// Link used for this chart point.
        /// </summary>
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }
        /// <summary>
        /// Bubble size value of the chart point.
        /// </summary>
        [TypeConverter(typeof(DecimalConverter))]
        public object Value
        {
            // The DecimalConverter attribute on Value, X and Y governs conversion from markup and
            // the property grid. GetXml formats the stored type by the axis rules.
            get { return _value; }
            set { _value = value; }
        }
        /// <summary>
        /// X value of the chart point.
        /// </summary>
        [TypeConverter(typeof(DecimalConverter))]
        public object X
        {
            get { return _x; }
            set { _x = value; }
        }
        /// <summary>
        /// Y value of the chart point.
        /// </summary>
        [TypeConverter(typeof(DecimalConverter))]
        public object Y
        {
            get { return _y; }
            set { _y = value; }
        }
        #endregion public properties
    }
}
