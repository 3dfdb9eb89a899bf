using System.Collections.Generic;
using System.Drawing;
using System.Web.UI;
using System.Xml;

namespace alvaTro
{
    /// <summary>
    /// ColumnChartSeriesDataItemCollection class
    /// </summary>
	public class ColumnChartSeriesDataItemCollection:List<ColumnChartSeriesDataItem>,IStateManager
    {
        #region Private Fields

        // You need to Track the viewstate changes
        private bool _track_view_state;
        #endregion


        #region Methods

        /// <summary>
        /// Get the XML of this collection ... for ajax.net 
        /// </summary>
        /// <returns>xml</returns>
        public XmlNode GetXml()
        {
            // A new document is created here. The returned node belongs to that document and must
            // be imported before it can be appended to another one.
            return GetXml(null);
        }

        /// <summary>
        /// Returns the XML of this collection
        /// </summary>
        /// <returns>xml</returns>
        public XmlNode GetXml(XmlDocument xmlDoc)
        {

            if (xmlDoc == null)
            {
                xmlDoc = new XmlDocument();
            }

            // root is not attached to xmlDoc; the caller has to append it.
            XmlElement root = xmlDoc.CreateElement("series");

            // Create the child elements for root
            foreach (ColumnChartSeriesDataItem o in this)
            {
                root.AppendChild(o.GetXml(xmlDoc));
            }

            return root;
        }
        #endregion


        #region IStateManager Interface implementation

        /// <summary>
        /// Loads custom viewstate saved in viewstate of owning control (passed from owning control)
        /// </summary>
        /// <param name="state">state is nothing more then a serialized collection objects</param>
        public void LoadViewState(object state)
        {
            // A null state leaves the current items untouched.
            if (state != null)
            {
                Triplet t = (Triplet)state;

                // Clearing first makes loading replace the items rather than append to them.
                this.Clear();

                string[] series_item_ids = (string[]) t.First;
                string[] values = (string[])t.Second;
                // Colours are stored as nullable ARGB integers, with null standing for
                // Color.Empty. Named colours therefore come back unnamed, with the same ARGB
                // value.
                int?[] backgroundColors = (int?[])((Pair)t.Third).First;
                byte?[] backgroundAlphas = (byte?[])((Pair)t.Third).Second;
                

                for (int i = 0; i < series_item_ids.Length; i++)
                {
                    this.Add(new ColumnChartSeriesDataItem(series_item_ids[i], values[i],
                        (backgroundColors[i] == null) ? Color.Empty : Color.FromArgb((int)backgroundColors[i]),
                        backgroundAlphas[i]));
                }
            }
        }

        /// <summary>
        /// Needed to save this colection as a part of viewstate 
        /// and preserve changes (add,delete/update from code)
        /// </summary>
        /// <returns>trasers this collection data to serialized collection of object</returns>
        public object SaveViewState()
        {
            int count = this.Count;

            // String arrays are held through object[] variables. Only strings may be stored in
            // them.
            object[] series_item_ids = new string[count];
            object[] values = new string[count];
            int?[] backgroundColors = new int?[count];
            byte?[] backgroundAlphas = new byte?[count];

            for (int i = 0; i < count; i++)
            {   
                series_item_ids[i] = this[i].SeriesItemID;
                values[i] = this[i].Value;

                // Color.Empty is stored as null so that LoadViewState can restore it as Empty
                // rather than as a transparent ARGB colour.
                backgroundColors[i] = (this[i].BackgroundColor == Color.Empty) ? (int?)null : this[i].BackgroundColor.ToArgb();
                backgroundAlphas[i] = this[i].BackgroundAlpha;
            }

            // This layout must match the unpacking in LoadViewState.
            return new Triplet(series_item_ids, values,
                new Pair(backgroundColors, backgroundAlphas));
        }

        /// <summary>
        /// Needed by IStateManager interface defines that viewstate change need to be tracked 
        /// </summary>
        public void TrackViewState()
        {
            _track_view_state = true;
        }

        /// <summary>
        /// Needed by IStateManager interface defines whether viewstate change is tracked 
        /// </summary>
        public bool IsTrackingViewState
        {
            get { return _track_view_state; }
        }

        #endregion
    }
}
