/*
 * Extends the base guide's XML with a behind element, and writes it only when Behind differs from
 * the given default guide.
 */
using System.ComponentModel;
using System.Xml;

namespace alvaTro
{
	public class ColumnChartGuide : alvaTro.ChartGuideBase {
        [Description("whether your guides should appear in front of columns or behind them")]
        public bool Behind {
            get { return _behind; }
            set { _behind = value; }
        }

        public override XmlNode GetXml(XmlDocument xDoc, ChartGuideBase defaultBaseValues) {
			// The defaults must be a ColumnChartGuide, or this cast throws.
			ColumnChartGuide defaultValues = (ColumnChartGuide) defaultBaseValues;
			
            XmlNode node = base.GetXml(xDoc, defaultBaseValues);
            
			if (Behind != defaultValues.Behind) {
				XmlNode behindNode = xDoc.CreateElement("behind");
				// Lowercased, so true is written as "true".
				behindNode.InnerText = Behind.ToString().ToLower();
				node.AppendChild(behindNode);
			}
			
            return node;
        }

        private bool _behind;
	}
}
