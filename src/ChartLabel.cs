using System.ComponentModel;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace alvaTro
{
    /// <summary>
    /// Chart label object
    /// </summary>
    [DefaultProperty("Text")]
    public class ChartLabel
    {
        #region Private Fields
        /// <summary>
        /// The DefaultValue attributes below only tell designers and serializers which value to
        /// omit. They set nothing, so each must stay equal to what the constructors assign.
        /// </summary>
        private LabelAlignments _align;
        private Unit _left;
        private bool _leftMeasuredFromRight;
        private bool _rotate;
        private string _text;
        private System.Drawing.Color _textColor;
        private int? _textSize;
        private Unit _top;
        private bool _topMeasuredFromBottom;
        private Unit _width;

        #endregion


        /// <summary>
        /// ChartLabel constructor 
        /// </summary>
        public ChartLabel()
        {
            // An int converts to a pixel Unit, so this matches the "0px" DefaultValue on Left and
            // Top. _text and _textSize stay null, and _width is not assigned here.
            this._left = 0;
            this._leftMeasuredFromRight = false;
            this._top = 0;
            this._topMeasuredFromBottom = false;
            this._rotate = false;
            this._align = LabelAlignments.Left;
            // Color.Empty means no color was chosen. It matches the empty-string DefaultValue on
            // TextColor.
            this._textColor = Color.Empty;
        }

        /// <summary>
        /// ChartLabel constructor without overloads
        /// </summary>
        /// <param name="text">Label text. It can contain basic HTML</param>
        /// <param name="left">X coordinates</param>
        /// <param name="top">y cooridinates</param>
        public ChartLabel(string text, Unit left, Unit top)
        {
            this._text = text;
            this._left = left;
            this._top = top;
            this._leftMeasuredFromRight = false;
            this._topMeasuredFromBottom = false;
            this._rotate = false;
            // Unit.Empty marks the width as not set.
            this._width = Unit.Empty;
            this._align = LabelAlignments.Left;
            this._textColor = Color.Empty;
        }
        /// <summary>
        /// ChartLabel constructor (can overload with the the range of fields)
        /// </summary>
        /// <param name="text">Label text. It can contain basic HTML</param>
        /// <param name="left">X coordinates</param>
        /// <param name="top">y cooridinates</param>
        /// <param name="rotate">Needs rotation or not</param>
        /// <param name="width">width of the lable to measure</param>
        /// <param name="align">Alignment of ottput on lable</param>
        /// <param name="textColor">Label Font color</param>
        /// <param name="textSize">Lable font size</param>
        public ChartLabel(string text, Unit left, Unit top, bool rotate, Unit width, LabelAlignments align, Color textColor, int? textSize)
        {
            this._text = text;
            this._left = left;
            this._top = top;
            // This overload cannot set the measured-from flags, so both coordinates always count
            // from the left and the top.
            this._leftMeasuredFromRight = false;
            this._topMeasuredFromBottom = false;
            this._rotate = rotate;
            this._width = width;
            this._align = align;
            this._textColor = textColor;
            // A null textSize means no size was given. The two-coordinate constructor always
            // leaves it null.
            this._textSize = textSize;
        }

        /// <summary>
        /// ChartLabel constructor (can overload with the the range of fields)
        /// </summary>
        /// <param name="text">Label text. It can contain basic HTML</param>
        /// <param name="left">X coordinates</param>
        /// <param name="leftMeasuredFromRight">specify leftt to right orientation</param>
        /// <param name="top">y cooridinates</param>
        /// <param name="topMeasuredFromBottom"> specify top to bottom orientation</param>
        /// <param name="rotate">Needs rotation or not</param>
        /// <param name="width">width of the lable to measure</param>
        /// <param name="align">Alignment of ottput on lable</param>
        /// <param name="textColor">Label Font color</param>
        /// <param name="textSize">Lable font size</param>
        public ChartLabel(string text, Unit left, bool leftMeasuredFromRight, Unit top, bool topMeasuredFromBottom, bool rotate, Unit width, LabelAlignments align, Color textColor, int? textSize)
        {
            // Only this overload sets every field, including both measured-from flags.
            this._text = text;
            this._left = left;
            this._leftMeasuredFromRight = leftMeasuredFromRight;
            this._top = top;
            this._topMeasuredFromBottom = topMeasuredFromBottom;
            this._rotate = rotate;
            this._width = width;
            this._align = align;
            this._textColor = textColor;
            this._textSize = textSize;
        }

        #region Public Properties
        /// <summary>
        /// Label alignment
        /// </summary>
        [Description("Text alignment (Left, Center, Right)"),
        DefaultValue(LabelAlignments.Left)]
        public LabelAlignments Align
        {
            // Keep this in step with the LabelAlignments.Left set by the constructors and the
            // DefaultValue above.
            get { return _align; }
            set { _align = value; }
        }
        
     
        /// <summary>
        /// Specify X coordinates 
        /// </summary>
        [Description("X coordinate"),
        DefaultValue(typeof(Unit), "0px")]
        public Unit Left
        {
            // This is an offset whose side depends on LeftMeasuredFromRight. The same Unit means
            // different positions when the flag changes.
            get { return _left; }
            set { _left = value; }
        }

        /// <summary>
        /// Specify If set to true X coordinate is measured from right side
        /// </summary>
        [Description("If set to true X coordinate is measured from right side"),
        DefaultValue(false)]
        public bool LeftMeasuredFromRight
        {
            get { return _leftMeasuredFromRight; }
            set { _leftMeasuredFromRight = value; }
        }

        /// <summary>
        /// Label rotate
        /// </summary>
        [Description("If set to true label is displayed vertically"),
        DefaultValue(false)]
        public bool Rotate
        {
            get { return _rotate; }
            set { _rotate = value; }
        }


        /// <summary>
        /// Specify Label text
        /// </summary>
        [Description("Label text (can contain basic html)")]
        public string Text
        {
            // The text is stored exactly as given, with no HTML encoding. It is null after the
            // parameterless constructor.
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Label Text color
        /// </summary>
        [Description("Label text color"),
        TypeConverter(typeof(WebColorConverter)),
        DefaultValue(typeof(Color), "")]
        public Color TextColor
        {
            get { return _textColor; }
            set { _textColor = value; }
        }

        /// <summary>
        /// Specify Label text size
        /// </summary>
        [Description("Label text size")]
        public int? TextSize
        {
            // There is no DefaultValue attribute here, and null means unset.
            get { return _textSize; }
            set { _textSize = value; }
        }

        /// <summary>
        /// Specify Y coordinates
        /// </summary>
        [Description("Y coordinate"),
        DefaultValue(typeof(Unit), "0px")]
        public Unit Top
        {
            // This is an offset whose side depends on TopMeasuredFromBottom.
            get { return _top; }
            set { _top = value; }
        }

        /// <summary>
        /// Specify If set to true Y coordinate is measured from bottom
        /// </summary>
        [Description("If set to true Y coordinate is measured from bottom"),
        DefaultValue(false)]
        public bool TopMeasuredFromBottom
        {
            get { return _topMeasuredFromBottom; }
            set { _topMeasuredFromBottom = value; }
        }

        /// <summary>
        /// Specifiy label width.  If not set width is set to flash object width
        /// </summary>
        [Description("Label width. If not set width is set to flash object width")]
        public Unit Width
        {
            // There is no DefaultValue attribute, so designers always write this value out.
            get { return _width; }
            set { _width = value; }
        }
        #endregion


    }
}
