using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;

using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using System.Drawing;

namespace alvaTro
{
    /// <summary>
    /// This class inherits List of ChartLabel. It is used as collection of labels to be added on a chart.
    /// </summary>
    public class ChartLabelCollection : List<ChartLabel>, IStateManager
    {
        /// <summary>
        /// Only set and reported through IsTrackingViewState. Nothing else in this class reads it.
        /// </summary>
        private bool _track_view_state;

        #region IStateManager Members

        /// <summary>
        /// This method is From IStateManager used to load view state of ChartLabelCollection
        /// </summary>
        public void LoadViewState(object state)
        {
            // A null state leaves the current labels untouched.
            if (state != null)
            {
                Triplet viewStates = (Triplet)state;
                // The collection is cleared before rebuilding, so loading replaces the labels
                // instead of appending to them.
                this.Clear();

                // This unpacking must mirror the layout built in SaveViewState. The third group's
                // third slot is a Pair of the two measured-from flags. Every array must be at
                // least as long as texts.
                string[] texts = (string[])((Triplet)viewStates.First).First;
                string[] lefts = (string[])((Triplet)viewStates.First).Second;
                string[] tops = (string[])((Triplet)viewStates.First).Third;
                bool[] rotates = (bool[])((Triplet)viewStates.Second).First;
                string[] widths = (string[])((Triplet)viewStates.Second).Second;
                object[] aligns = (object[])((Triplet)viewStates.Second).Third;
                object[] textColors = (object[])((Triplet)viewStates.Third).First;
                int?[] textSizes = (int?[])((Triplet)viewStates.Third).Second;
                bool[] leftsMeasuredFromRight = (bool[])((Pair)((Triplet)viewStates.Third).Third).First;
                bool[] topsMeasuredFromBottom = (bool[])((Pair)((Triplet)viewStates.Third).Third).Second;

                for (int i = 0; i < texts.Length; i++)
                {
                    // Unit.ToString and Unit.Parse both use the current culture, so saving and
                    // loading must run under the same culture for units to round-trip.
                    this.Add(new ChartLabel(texts[i], Unit.Parse(lefts[i]), leftsMeasuredFromRight[i], Unit.Parse(tops[i]), topsMeasuredFromBottom[i], rotates[i], Unit.Parse(widths[i]), (LabelAlignments)aligns[i], (Color)textColors[i], textSizes[i]));
                }
            }
        }

        /// <summary>
        /// This method is From IStateManager used to save view state of ChartLabelCollection
        /// </summary>
        public object SaveViewState()
        {
            int iCount = this.Count;

            // String arrays are held through object[] variables. Storing anything but a string in
            // them would throw ArrayTypeMismatchException.
            object[] texts = new string[iCount];
            object[] lefts = new string[iCount];
            bool[] leftsMeasuredFromRight = new bool[iCount];
            object[] tops = new string[iCount];
            bool[] topsMeasuredFromBottom = new bool[iCount];
            bool[] rotates = new bool[iCount];
            object[] widths = new string[iCount];
            // Alignment and colour are boxed as objects and cast back to their own types in
            // LoadViewState.
            object[] aligns = new object[iCount];
            object[] textColors = new object[iCount];
            int?[] textSizes = new int?[iCount];

            for (int i = 0; i < iCount; i++)
            {
                texts[i] = this[i].Text;
                lefts[i] = this[i].Left.ToString();
                leftsMeasuredFromRight[i] = this[i].LeftMeasuredFromRight;
                tops[i] = this[i].Top.ToString();
                topsMeasuredFromBottom[i] = this[i].TopMeasuredFromBottom;
                rotates[i] = this[i].Rotate;
                widths[i] = this[i].Width.ToString();
                aligns[i] = this[i].Align;
                textColors[i] = this[i].TextColor;
                textSizes[i] = this[i].TextSize;
            }

            // Nested Triplets and a Pair are types the page state formatter serialises directly.
            // Changing this shape requires the same change in LoadViewState.
            return new Triplet(new Triplet(texts, lefts, tops), new Triplet(rotates, widths, aligns), new Triplet(textColors, textSizes, new Pair(leftsMeasuredFromRight, topsMeasuredFromBottom)));
        }

        /// <summary>
        /// This method is From IStateManager used to enable tracking view state of ChartLabelCollection
        /// </summary>
        public void TrackViewState()
        {
            this._track_view_state = true;
        }

        /// <summary>
        /// This property is From IStateManager used to check if ChartLabelCollection is tracking view state
        /// </summary>
        public bool IsTrackingViewState
        {
            get { return this._track_view_state; }
        }
        #endregion
    }
}
