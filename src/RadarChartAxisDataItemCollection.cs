using System.Collections.Generic;
using System.Drawing;
using System.Web.UI;
using System.Xml;

namespace alvaTro
{
    /// <summary>
    /// This class inherits List of RadarChartAxisDataItem and implements the IStateManager interface.
    /// It is used as the collection of axes of a radar chart.
    /// </summary>
    public class RadarChartAxisDataItemCollection : List<RadarChartAxisDataItem>, IStateManager
    {
        private bool _track_view_state;

        /// <summary>
        /// Returns the axes as XML node
        /// </summary>
        public XmlNode GetXml(XmlDocument xmlDoc)
        {
            // A null document throws NullReferenceException here.
            XmlElement newNode = xmlDoc.CreateElement("axes");

            foreach (RadarChartAxisDataItem axis in this)
            {
                newNode.AppendChild(axis.GetXml(xmlDoc));
            }

            return newNode;
        }

        #region IStateManager Members

        /// <summary>
        /// This method is From IStateManager used to load view state of RadarChartAxisDataItemCollection
        /// </summary>
        public void LoadViewState(object state)
        {
            if (state != null)
            {
                // Layout: a Triplet of ids, values and widths, then Pairs of colors with alphas
                // and fill colors with fill alphas.
                Triplet viewStates = (Triplet)state;
                // Cleared first so loaded state replaces the axes rather than adding to them.
                this.Clear();

                string[] ids = (string[])((Triplet)viewStates.First).First;
                string[] values = (string[])((Triplet)viewStates.First).Second;
                int?[] widths = (int?[])((Triplet)viewStates.First).Third;
                int?[] colors = (int?[])((Pair)viewStates.Second).First;
                byte?[] alphas = (byte?[])((Pair)viewStates.Second).Second;
                int?[] fill_colors = (int?[])((Pair)viewStates.Third).First;
                byte?[] fill_alphas = (byte?[])((Pair)viewStates.Third).Second;

                // The length of the ids array drives the loop, so every other array must be at
                // least as long.
                for (int i = 0; i < ids.Length; i++)
                {
                    this.Add(new RadarChartAxisDataItem(ids[i], values[i], widths[i],
                        (colors[i] == null ? Color.Empty : Color.FromArgb((int)colors[i])), alphas[i],
                        (fill_colors[i] == null ? Color.Empty : Color.FromArgb((int)fill_colors[i])), fill_alphas[i]));
                }
            }
        }

        /// <summary>
        /// This method is From IStateManager used to save view state of RadarChartAxisDataItemCollection
        /// </summary>
        public object SaveViewState()
        {
            int iCount = this.Count;

            string[] ids = new string[iCount];
            string[] values = new string[iCount];
            int?[] widths = new int?[iCount];
            int?[] colors = new int?[iCount];
            byte?[] alphas = new byte?[iCount];
            int?[] fill_colors = new int?[iCount];
            byte?[] fill_alphas = new byte?[iCount];

            for (int i = 0; i < iCount; i++)
            {
                ids[i] = this[i].AxisItemID;
                // The getter returns the id when no value is set, so the id is saved as the value.
                // After loading, the value is fixed: changing AxisItemID to "b" on an axis that
                // loaded with id "a" still shows "a".
                values[i] = this[i].Value;
                widths[i] = this[i].Width;
                // Color.Empty is saved as null so it loads back as Color.Empty.
                colors[i] = (this[i].Color == Color.Empty) ? (int?)null : this[i].Color.ToArgb();
                alphas[i] = this[i].Alpha;
                fill_colors[i] = (this[i].FillColor == Color.Empty) ? (int?)null : this[i].FillColor.ToArgb();
                fill_alphas[i] = this[i].FillAlpha;
            }

            return new Triplet(new Triplet(ids, values, widths), new Pair(colors, alphas), new Pair(fill_colors, fill_alphas));
        }

        /// <summary>
        /// This method is From IStateManager used to enable tracking view state of RadarChartAxisDataItemCollection
        /// </summary>
        public void TrackViewState()
        {
            // Sets a flag that only IsTrackingViewState reports.
            this._track_view_state = true;
        }

        /// <summary>
        /// This property is From IStateManager used to check if RadarChartAxisDataItemCollection is tracking view state
        /// </summary>
        public bool IsTrackingViewState
        {
            get { return this._track_view_state; }
        }
        #endregion
    }
}
