using System;
using System.ComponentModel;
using System.Xml;

namespace alvaTro
{
    /// <summary>
    /// This class holds a slice of the pie chart.
    /// </summary>
    public class PieChartDataItem
    {
        private byte? _alpha;
        private string _description;
        private bool? _pull_out;
        private string _title;
        private string _url;
        private object _value;

        /// <summary>
        /// Default constructor
        /// </summary>
        public PieChartDataItem()
        {
        }

        /// <summary>
        /// Constructor with title and value
        /// </summary>
        public PieChartDataItem(string title, object value)
            : this(title, value, null, null, null, null)
        {
        }

        /// <summary>
        /// Constructor with all properties
        /// </summary>
        public PieChartDataItem(string title, object value, string url, string description, byte? alpha, bool? pull_out)
        {
            // The two-argument constructor leaves url, description, alpha and pull_out null, so
            // only title and value are written.
            _title = title;
            _value = value;
            _url = url;
            _description = description;
            _alpha = alpha;
            _pull_out = pull_out;
        }

        /// <summary>
        /// This method returns the XML node of the slice
        /// </summary>
        public XmlNode GetItemXml(XmlDocument xmlDoc)
        {
            XmlElement slice = xmlDoc.CreateElement("slice");

            // title is always written; the other attributes appear only when set.
            XmlAttribute title = xmlDoc.CreateAttribute("title");
            title.Value = Title;
            slice.Attributes.Append(title);

            if (!string.IsNullOrEmpty(Url))
            {
                XmlAttribute url = xmlDoc.CreateAttribute("url");
                url.Value = Url;
                slice.Attributes.Append(url);
            }

            if (!string.IsNullOrEmpty(Description))
            {
                XmlAttribute description = xmlDoc.CreateAttribute("description");
                description.Value = Description;
                slice.Attributes.Append(description);
            }

            if (Alpha != null)
            {
                XmlAttribute alpha = xmlDoc.CreateAttribute("alpha");
                // Written as the plain byte number. The 0-100 range in the Description attribute
                // is not checked here, and any byte up to 255 passes through.
                alpha.Value = Alpha.ToString();
                slice.Attributes.Append(alpha);
            }

            if (PullOut != null)
            {
                XmlAttribute pull_out = xmlDoc.CreateAttribute("pull_out");
                // bool.ToString gives "True" or "False"; lowering it yields "true" or "false".
                pull_out.Value = PullOut.ToString().ToLower();
                slice.Attributes.Append(pull_out);
            }

            // The en-US number format keeps a dot as the decimal separator on any server culture,
            // so 2.5m becomes "2.5". Value must implement IConvertible.
            slice.InnerText = (string)Convert.ChangeType(Value, typeof(string), System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat);

            return slice;
        }

        #region public properties

        /// <summary>
        /// Opacity of the slice
        /// </summary>
        [Description("Opacity of the slice [0-100]")]
        public byte? Alpha
        {
            get { return _alpha; }
            set { _alpha = value; }
        }

        /// <summary>
        /// Description of the slice
        /// </summary>
        [Description("Description of the slice, shown in its balloon")]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Whether the slice is pulled out
        /// </summary>
        [Description("If set to true the slice is pulled out")]
        public bool? PullOut
        {
            get { return _pull_out; }
            set { _pull_out = value; }
        }

        /// <summary>
        /// Title of the slice
        /// </summary>
        [Description("Title of the slice")]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// URL opened when the slice is clicked
        /// </summary>
        [Description("URL opened when the slice is clicked")]
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// Value of the slice
        /// </summary>
        [Description("Value of the slice")]
        [TypeConverter(typeof(DecimalConverter))]
        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }
        #endregion
    }
}
