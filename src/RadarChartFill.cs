/*
 * Describes one filled band of a radar chart between a start and an end value, with its color and
 * opacity. GetXml writes the band as a "fill" element that holds only the children whose values
 * differ from those of a second fill passed in as defaults. A fresh instance has alpha 100, an
 * empty color and both bounds at zero.
 */
using System.Xml;

namespace alvaTro
{
    public class RadarChartFill {
        [System.ComponentModel.Description("fill opacity")]
        public byte Alpha {
            get { return _alpha; }
            set { _alpha = value; }
        }

        [System.ComponentModel.Description("fill color")]
        public System.Drawing.Color Color {
            get { return _color; }
            set { _color = value; }
        }

        [System.ComponentModel.Description("value at which fill should end")]
        public decimal EndValue {
            get { return _endValue; }
            set { _endValue = value; }
        }

        [System.ComponentModel.Description("value at which fill should start")]
        public decimal StartValue {
            get { return _startValue; }
            set { _startValue = value; }
        }

        /// <summary>
        /// defaultValues is read for every property, so it must not be null. Compared against a
        /// fresh RadarChartFill, a fill with end value 5, a color and alpha 20 gives end_value,
        /// color and alpha children but no start_value, because its start stays 0.
        /// </summary>
        public virtual XmlNode GetXml(XmlDocument xDoc, RadarChartFill defaultValues) {
            XmlNode node = xDoc.CreateElement("fill");
            
            if (StartValue != defaultValues.StartValue) {
                XmlNode start_valueNode = xDoc.CreateElement("start_value");
                // The en-US format writes the decimal separator as a period whatever the current
                // culture is; the same holds for end_value.
                start_valueNode.InnerText = StartValue.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat);
                node.AppendChild(start_valueNode);
            }

            if (EndValue != defaultValues.EndValue) {
                XmlNode end_valueNode = xDoc.CreateElement("end_value");
                end_valueNode.InnerText = EndValue.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat);
                node.AppendChild(end_valueNode);
            }

            if (Color != defaultValues.Color)
            {
                XmlNode colorNode = xDoc.CreateElement("color");
                // Rebuilding from the ARGB value drops any color name, so the output is hex such
                // as "#FFCC00".
                colorNode.InnerText = System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(Color.ToArgb()));
                node.AppendChild(colorNode);
            }

            if (Alpha != defaultValues.Alpha)
            {
                XmlNode alphaNode = xDoc.CreateElement("alpha");
                alphaNode.InnerText = Alpha.ToString();
                node.AppendChild(alphaNode);
            }

            return node;
        }

        private byte _alpha = 100;
		private System.Drawing.Color _color = System.Drawing.Color.Empty;
        private decimal _endValue;
        private decimal _startValue;
	}
}
