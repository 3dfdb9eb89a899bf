/*
 * Holds one value of a column chart graph along with optional presentation settings, and GetXml
 * turns it into a detached "value" element for the caller to append. The "xid" attribute and the
 * element text are always written. Every other attribute appears only when its setting differs
 * from its empty default: Color.Empty, null, an empty string, an empty collection, or
 * ColumnChartBulletTypes.NotSet. Numbers are formatted with the en-US number format, so output
 * does not depend on the server culture. The properties are plain get/set except
 * GradientFillColors, which creates its collection on first read so GetXml can test Count without
 * a null check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Globalization;
using System.Xml;

namespace alvaTro
{

    /// <summary>
    /// Value data item of a column chart graph.
    /// </summary>
    public class ColumnChartValuesDataItem
    {
        #region Private Fields
        private ColumnChartBulletTypes _bullet;
        private Color _bullet_color;
        private int? _bullet_size;
        private string _bullet_url;
        private Color _color;
        private string _description;
        /// <summary>
        /// Stays null until the GradientFillColors getter first runs, and the constructor may store
        /// null here.
        /// </summary>
        private ColorCollection _gradient_fill_colors;
        private string _series_item_id;
        private decimal? _start_value;
        private string _url;
        /// <summary>
        /// Kept as object and only turned into text in GetXml, so any IConvertible value can be
        /// stored.
        /// </summary>
        private object _value;

        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        public ColumnChartValuesDataItem()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ColumnChartValuesDataItem(string series_item_id, object value)
            : this(series_item_id, value, System.Drawing.Color.Empty, null, null, null, ColumnChartBulletTypes.NotSet, null, System.Drawing.Color.Empty, null, null)
        { }


        /// <summary>
        /// Constructor
        /// </summary>
        public ColumnChartValuesDataItem(
            string series_item_id,
            object value, 
            System.Drawing.Color color, 
            ColorCollection gradient_fill_colors,
            decimal? start_value, 
            string url,
            ColumnChartBulletTypes bullet, string bullet_url, System.Drawing.Color bullet_color,
            int? bullet_size, string description)
        {
            // Arguments are stored as given, without validation. The two-argument overload passes
            // Color.Empty, nulls and NotSet, so such an item emits only "xid" and its text.
            this._series_item_id = series_item_id;
            this._value = value;
            this._color = color;
            this._gradient_fill_colors = gradient_fill_colors;
            this._start_value = start_value;
            this._url = url; 
            this._bullet = bullet;
            this._bullet_url = bullet_url;
            this._bullet_color = bullet_color;
            this._bullet_size = bullet_size;
            this._description = description;
        }

        #region Public Methods

        /// <summary>
        /// Get the XML of this Value- for simple flash rendering for design time and as well as for ajax.net 
        /// </summary>
        /// <returns>XML in string format</returns>
        public XmlNode GetXml(XmlDocument xmlDoc)
        {
            // xmlDoc must not be null, because it is dereferenced here. The new element is not
            // attached to the document; the caller appends it.
            XmlElement root = xmlDoc.CreateElement("value");

            XmlAttribute id = xmlDoc.CreateAttribute("xid");
            id.Value = SeriesItemID;
            root.Attributes.Append(id);

            // A named color such as Color.Red is not equal to Color.Empty, so it is written.
            // Rebuilding the color with FromArgb drops its name, so ToHtml gives hex instead of a
            // name; for example, Color.Red becomes "#FF0000". The alpha channel is not kept.
            if (Color != Color.Empty)
            {
                XmlAttribute color = xmlDoc.CreateAttribute("color");
                color.Value = System.Drawing.ColorTranslator.ToHtml(Color.FromArgb(Color.ToArgb()));

                root.Attributes.Append(color);
            }

            // Reading GradientFillColors creates an empty collection if none was set, so this test
            // never meets null. The attribute holds whatever ColorCollection.ToString returns.
            if (GradientFillColors.Count > 0)
            {
                XmlAttribute gfc = xmlDoc.CreateAttribute("gradient_fill_colors");
                gfc.Value = GradientFillColors.ToString();

                root.Attributes.Append(gfc);
            }

            if (StartValue != null) 
            {
                XmlAttribute start = xmlDoc.CreateAttribute("start");
                // With en-US formatting, 1.5m is written as "1.5", even where the server culture
                // would give "1,5".
                start.Value = StartValue.Value.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat);

                root.Attributes.Append(start);
            }

            // Null and empty URLs are treated the same, and neither writes the attribute.
            if (Url != null && Url != string.Empty)
            {
                XmlAttribute url = xmlDoc.CreateAttribute("url");
                url.Value = Url;

                root.Attributes.Append(url);
            }

            // NotSet and Custom are excluded here. Each built-in bullet type maps to a lowercase
            // name, and any other enum value falls back to "square".
            if (Bullet != ColumnChartBulletTypes.NotSet && Bullet != ColumnChartBulletTypes.Custom)
            {
                XmlAttribute bullet = xmlDoc.CreateAttribute("bullet");

                switch (Bullet)
                {
                    case ColumnChartBulletTypes.Square:
                        bullet.Value = "square";
                        break;
                    case ColumnChartBulletTypes.Round:
                        bullet.Value = "round";
                        break;
                    case ColumnChartBulletTypes.SquareOutlined:
                        bullet.Value = "square_outlined";
                        break;
                    case ColumnChartBulletTypes.RoundOutlined:
                        bullet.Value = "round_outlined";
                        break;
                    case ColumnChartBulletTypes.SquareOutline:
                        bullet.Value = "square_outline";
                        break;
                    case ColumnChartBulletTypes.RoundOutline:
                        bullet.Value = "round_outline";
                        break;
                    default:
                        bullet.Value = "square";
                        break;
                }
                root.Attributes.Append(bullet);
            }
            // Custom puts the bullet URL into the same "bullet" attribute. If Custom is chosen
            // with an empty BulletUrl, no bullet attribute is written at all.
            if (Bullet == ColumnChartBulletTypes.Custom && !string.IsNullOrEmpty(BulletUrl))
            {
                XmlAttribute bullet = xmlDoc.CreateAttribute("bullet");
                bullet.Value = BulletUrl;

                root.Attributes.Append(bullet);
            }

            // Uses the same FromArgb and ToHtml step as the item color, so the output is hex and
            // any alpha is dropped.
            if (BulletColor != Color.Empty)
            {
                XmlAttribute bullet_color = xmlDoc.CreateAttribute("bullet_color");
                bullet_color.Value = System.Drawing.ColorTranslator.ToHtml(Color.FromArgb(BulletColor.ToArgb()));

                root.Attributes.Append(bullet_color);
            }

            if (BulletSize != null)
            {
                XmlAttribute bulletSize = xmlDoc.CreateAttribute("bullet_size");
                // The nullable int has a value here, so this writes plain digits, for example "8".
                bulletSize.Value = BulletSize.ToString();

                root.Attributes.Append(bulletSize);
            }

            // A null or empty description writes no attribute.
            if (!string.IsNullOrEmpty(Description))
            {
                XmlAttribute description = xmlDoc.CreateAttribute("description");
                description.Value = Description;

                root.Attributes.Append(description);
            }


            // Convert.ChangeType formats numbers with en-US rules, so decimal 3.25 becomes "3.25".
            // A Value that does not implement IConvertible and is not already a string throws
            // InvalidCastException.
            root.InnerText = (string)Convert.ChangeType(Value,typeof(string), System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat);
            return root;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Item bullet type
        /// </summary>
        public ColumnChartBulletTypes Bullet
        {
            get { return _bullet; }
            set { _bullet = value; }
        }

        /// <summary>
        /// Item bullet color
        /// </summary>
        public Color BulletColor
        {
            get { return _bullet_color; }
            set { _bullet_color = value; }
        }

        /// <summary>
        /// Item bullet size 
        /// </summary>
        public int? BulletSize
        {
            get { return _bullet_size; }
            set { _bullet_size = value; }
        }

        /// <summary>
        /// URL of the custom item bullet
        /// </summary>
        public string BulletUrl
        {
            get { return _bullet_url; }
            set { _bullet_url = value; }
        }

        /// <summary>
        /// Item color
        /// </summary>
        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }

        /// <summary>
        /// you get popup instead of link
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// The columns/bars will be filled with this gradient. User gradient if you want different for each column
        /// </summary>
        [Description("The columns/bars will be filled with a gradient between all these colors. You can list multiple colors"),
        DefaultValue(typeof(ColorCollection), ""),
        PersistenceMode(PersistenceMode.Attribute), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), 
        TypeConverter(typeof(ColorCollectionConverter))]
        public ColorCollection GradientFillColors
        {
            get
            {
                // Lazy creation means assigning null through the setter is undone by the next
                // read, which returns a new empty collection.
                if (this._gradient_fill_colors == null)
                {
                    this._gradient_fill_colors = new ColorCollection();
                }
                return this._gradient_fill_colors;
            }
            set { _gradient_fill_colors = value; }
        }

        /// <summary>
        /// Item ID from series
        /// </summary>
        public string SeriesItemID
        {
            get { return _series_item_id; }
            set { _series_item_id = value; }
        }

        /// <summary>
        /// Animate the column/bar from this value
        /// </summary>
        public decimal? StartValue
        {
            get { return _start_value; }
            set { _start_value = value; }
        }

        /// <summary>
        /// URL for this column/bar. Will override url from graph settings if set
        /// </summary>
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }


        /// <summary>
        /// Value for this item of series. It must be set
        /// </summary>
        [TypeConverter(typeof(DecimalConverter))]
        public object Value
        {
            // The DecimalConverter attribute lets designers and markup supply the value as text.
            // The getter returns whatever object was stored.
            get { return _value; }
            set { _value = value; }
        }
        #endregion
    }
}
