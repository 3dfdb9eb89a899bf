/*
 * Holds the settings for one chart guide, which is a line at a value with an optional second line
 * and a filled band between them, and serializes them as a "guide" XML element. GetXml compares
 * every property with a second instance passed in as the baseline. It writes a child element only
 * where the values differ, so the output carries just the overrides. Numbers use en-US formatting,
 * colors become HTML color strings with no alpha channel, booleans are lowercased and the text
 * size is converted to pixels. The property accessors only read and write backing fields, except
 * FillGradientColors, which is created when first read.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;

namespace alvaTro
{
    public class ChartGuideBase {
        [Description("opacity of guide line")]
        public byte Alpha {
            get { return _alpha; }
            set { _alpha = value; }
        }

        [System.ComponentModel.Description("color of guide line")]
        public System.Drawing.Color Color {
            get { return _color; }
            set { _color = value; }
        }

        [System.ComponentModel.Description("Use dashed line for the guide")]
        public bool Dashed {
            get { return _dashed; }
            set { _dashed = value; }
        }

        [System.ComponentModel.Description("Dashed line dash length")]
        public int DashLength {
            get { return _dashLength; }
            set { _dashLength = value; }
        }

        /// <summary>
        /// A null value means no end value is set, and the field starts as null.
        /// </summary>
        [System.ComponentModel.Description("if you set value here too, another quide will be drawn. If you set fill alpha greater 0, then the area between these quides will be filled with color")]
        public decimal? EndValue {
            get { return _endValue; }
            set { _endValue = value; }
        }

        [System.ComponentModel.Description("opacity of a fill")]
        public byte FillAlpha {
            get { return _fillAlpha; }
            set { _fillAlpha = value; }
        }

        /// <summary>
        /// In GetXml, a non-empty FillGradientColors takes precedence over this single color.
        /// </summary>
        [System.ComponentModel.Description("fill color. If not defined, color of a guide will be used. Separate color codes with comas for gradient")]
        public System.Drawing.Color FillColor {
            get { return _fillColor; }
            set { _fillColor = value; }
        }

        [System.ComponentModel.Description("Gradient fill colors")]
        [System.ComponentModel.TypeConverter(typeof(ColorCollectionConverter)), PersistenceMode(System.Web.UI.PersistenceMode.Attribute), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public virtual ColorCollection FillGradientColors {
			// The getter creates an empty collection on first read so that GetXml can check Count
			// without a null test. Assigning null through the setter just resets it to a new empty
			// collection on the next read.
			get {
				if (this._fillGradientColors == null)
					this._fillGradientColors = new ColorCollection();
				return this._fillGradientColors;
			}
			set {
				this._fillGradientColors = value;
			}
		}
		
        [System.ComponentModel.Description("width of a guide line (0 for hairline)")]
        public int LineWidth {
            get { return _lineWidth; }
            set { _lineWidth = value; }
        }

        [System.ComponentModel.Description("value at which guide should be placed")]
        public decimal StartValue {
            get { return _startValue; }
            set { _startValue = value; }
        }

        [System.ComponentModel.Description("text color")]
        public System.Drawing.Color TextColor {
            get { return _textColor; }
            set { _textColor = value; }
        }

        [Description("angle of rotation of title")]
        public FontUnit TextSize {
            get { return _textSize; }
            set { _textSize = value; }
        }

        [Description("text which will be displayed near the guide")]
        public string Title {
            get { return _title; }
            set { _title = value; }
        }

        [Description("if you have start and end values defined, title can be placed in the middle between these values. If false, it will be placed near start_value")]
        public bool TitleCentered {
            get { return _titleCentered; }
            set { _titleCentered = value; }
        }

        [Description("whether to place title inside plot area")]
        public bool? TitleInside {
            get { return _titleInside; }
            set { _titleInside = value; }
        }

        [Description("angle of rotation of title")]
        public int? TitleRotate {
            get { return _titleRotate; }
            set { _titleRotate = value; }
        }

        /// <summary>
        /// defaultValues is dereferenced for every property, so it must not be null. The returned
        /// element is created by xDoc but not appended; the caller has to attach it. For example,
        /// an instance that differs from the baseline only by StartValue 12.5 yields a guide
        /// element with a single start_value child containing "12.5".
        /// </summary>
        public virtual XmlNode GetXml(XmlDocument xDoc, ChartGuideBase defaultValues) {
            XmlNode node = xDoc.CreateElement("guide");
			
			if (StartValue != defaultValues.StartValue) {
				XmlNode start_valueNode = xDoc.CreateElement("start_value");
				// The en-US number format keeps the decimal separator as a period whatever the
				// server culture is, so 1234.5 never becomes "1234,5".
				start_valueNode.InnerText = StartValue.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat);
				node.AppendChild(start_valueNode);
			}
            
			if (EndValue != defaultValues.EndValue) {
				XmlNode end_valueNode = xDoc.CreateElement("end_value");
				end_valueNode.InnerText = EndValue.Value.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat);
				node.AppendChild(end_valueNode);
			}
            
			if (Title != defaultValues.Title) {
				XmlNode titleNode = xDoc.CreateElement("title");
				titleNode.InnerText = Title;
				node.AppendChild(titleNode);
			}
            
			if (LineWidth != defaultValues.LineWidth) {
				XmlNode widthNode = xDoc.CreateElement("width");
				widthNode.InnerText = LineWidth.ToString();
				node.AppendChild(widthNode);
			}
            
			if (Color != defaultValues.Color) {
				XmlNode colorNode = xDoc.CreateElement("color");
				// Rebuilding the color from its ARGB integer drops any named-color identity, so
				// ToHtml gives a hex form such as "#FF0000" for Color.Red instead of the name.
				colorNode.InnerText = System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(Color.ToArgb()));
				node.AppendChild(colorNode);
			}
            
			if (Alpha != defaultValues.Alpha) {
				XmlNode alphaNode = xDoc.CreateElement("alpha");
				alphaNode.InnerText = Alpha.ToString();
				node.AppendChild(alphaNode);
			}
            
			// The element is also written when gradient colors exist, even if FillColor matches
			// the baseline. In that case the collection's string form replaces the single color.
			if (FillColor != defaultValues.FillColor || FillGradientColors.Count > 0) {
				XmlNode fill_colorNode = xDoc.CreateElement("fill_color");
				if (FillGradientColors.Count > 0) {
					fill_colorNode.InnerText = FillGradientColors.ToString();
				} else {
					fill_colorNode.InnerText = System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(FillColor.ToArgb()));
				}
				node.AppendChild(fill_colorNode);
			}
            
			if (FillAlpha != defaultValues.FillAlpha) {
				XmlNode fill_alphaNode = xDoc.CreateElement("fill_alpha");
				fill_alphaNode.InnerText = FillAlpha.ToString();
				node.AppendChild(fill_alphaNode);
			}
            
			if (TitleInside != defaultValues.TitleInside) {
				XmlNode insideNode = xDoc.CreateElement("inside");
				// Lowercasing turns "True" into "true". A null TitleInside that differs from a
				// non-null baseline produces an empty element, because a null nullable's ToString
				// returns an empty string.
				insideNode.InnerText = TitleInside.ToString().ToLower();
				node.AppendChild(insideNode);
			}
            
			if (TitleCentered != defaultValues.TitleCentered) {
				XmlNode centeredNode = xDoc.CreateElement("centered");
				centeredNode.InnerText = TitleCentered.ToString().ToLower();
				node.AppendChild(centeredNode);
			}
            
			if (TitleRotate != defaultValues.TitleRotate) {
				XmlNode rotateNode = xDoc.CreateElement("rotate");
				// As with inside, a null TitleRotate gives empty text, while 90 gives "90".
				rotateNode.InnerText = TitleRotate.ToString();
				node.AppendChild(rotateNode);
			}
            
			if (TextSize != defaultValues.TextSize) {
				XmlNode text_sizeNode = xDoc.CreateElement("text_size");
				text_sizeNode.InnerText = FontSizeConverter.ToPixels(TextSize).ToString();
				node.AppendChild(text_sizeNode);
			}
            
			if (TextColor != defaultValues.TextColor) {
				XmlNode text_colorNode = xDoc.CreateElement("text_color");
				text_colorNode.InnerText = System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(TextColor.ToArgb()));
				node.AppendChild(text_colorNode);
			}
            
			if (Dashed != defaultValues.Dashed) {
				XmlNode dashedNode = xDoc.CreateElement("dashed");
				dashedNode.InnerText = Dashed.ToString().ToLower();
				node.AppendChild(dashedNode);
			}
            
			if (DashLength != defaultValues.DashLength) {
				XmlNode dash_lengthNode = xDoc.CreateElement("dash_length");
				dash_lengthNode.InnerText = DashLength.ToString();
				node.AppendChild(dash_lengthNode);
			}
			
            return node;
        }

        /// <summary>
        /// These initializers set the state a new instance starts from, for example alpha 100, a
        /// black line, a dash length of 5 and a centered title. Fields without initializers start
        /// at their type defaults, such as a width and start value of 0.
        /// </summary>
        private byte _alpha = 100;
		private System.Drawing.Color _color = System.Drawing.Color.Black;
		private int _dashLength = 5;
		private decimal? _endValue = null;
        private bool _dashed;
		private byte _fillAlpha;
		/// <summary>
		/// FillColor and TextColor start as Color.Empty rather than black, so an unset fill or text
		/// color compares equal to an unset baseline and is omitted.
		/// </summary>
		private System.Drawing.Color _fillColor = System.Drawing.Color.Empty;
        private ColorCollection _fillGradientColors = null;
		private int _lineWidth;
		private decimal _startValue;
		private System.Drawing.Color _textColor = System.Drawing.Color.Empty;
		private FontUnit _textSize = FontUnit.Empty;
		private string _title = null;
		private bool _titleCentered = true;
		private bool? _titleInside = null;
		private int? _titleRotate = null;
	}
}
