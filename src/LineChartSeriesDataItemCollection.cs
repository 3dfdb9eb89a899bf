/*
 * Holds a line chart's X-axis series items, turns them into a series XML element and saves them to
 * ASP.NET view state. SaveViewState flattens the items into nine parallel arrays grouped as three
 * nested Triplets, and LoadViewState reads that exact layout back, so the two must change
 * together. Tracking is a flag that starts false and is set only by TrackViewState.
 */
using System.Xml;
using System.Web.UI;
using System.Collections.Generic;
using System.Web;
using System.Drawing;
using System.Web.UI.WebControls;

namespace alvaTro
{
    /// <summary>
    /// Collection of <see cref="LineChartSeriesDataItem">LineChartSeriesDataItems</see> (X axis items with name, value)
    /// </summary>
    public class LineChartSeriesDataItemCollection : List<LineChartSeriesDataItem>, IStateManager
    {
        private bool _track_view_state = false;

        #region public methods
        /// <summary>
        /// Returns graph data as XML node
        /// </summary>
        /// <returns>Graph data as XML node</returns>
        public XmlNode GetXml()
        {
            // The element belongs to a new, otherwise empty document and is not attached to it;
            // use the other overload to build into an existing document.
            return GetXml(null);
        }

        /// <summary>
        /// Returns graph data as XML node
        /// </summary>
        /// <returns>Graph data as XML node</returns>
        public XmlNode GetXml(XmlDocument xmlDoc)
        {
            if (xmlDoc == null)
            {
                xmlDoc = new XmlDocument();
            }
            
            // Each item's element is created by the same document so it can be appended here; an
            // empty collection gives an empty series element.
            XmlElement series = xmlDoc.CreateElement("series");

            foreach (LineChartSeriesDataItem s in this)
            {
                series.AppendChild(s.GetXml(xmlDoc));
            }

            return series;
        }

        #endregion

        #region IStateManager Members
        /// <summary>
        /// Loads items from saved state
        /// </summary>
        /// <param name="state">Saved state</param>
        public void LoadViewState(object state)
        {
            if (state != null)
            {
                // First holds ids, values and force-show flags; Second holds event start ids, end
                // ids and text colors; Third holds descriptions, colors and alphas, the order
                // SaveViewState writes.
                Triplet ti = (Triplet)state;

                Triplet t1 = (Triplet)ti.First;
                Triplet t2 = (Triplet)ti.Second;
                Triplet t3 = (Triplet)ti.Third;

                // Loaded items replace any items already present; a null state leaves the list
                // untouched.
                this.Clear();

                string[] series_item_ids = (string[])t1.First;
                string[] values = (string[])t1.Second;
                bool[] force_shows = (bool[])t1.Third;
                                
                string[] event_start_ids = (string[])t2.First;
                string[] event_end_ids = (string[])t2.Second;
                int?[] event_text_colors = (int?[])t2.Third;
                
                string[] event_descriptions = (string[])t3.First;
                int?[] event_colors = (int?[])t3.Second;
                byte?[] event_alphas = (byte?[])t3.Third;

                // The count comes from the id array; SaveViewState writes all nine arrays with the
                // same length.
                for (int i = 0; i < series_item_ids.Length; i++)
                {
                    // A null color entry becomes Color.Empty again; any other is rebuilt from its
                    // ARGB int, so the color keeps its value but loses its name.
                    this.Add(new LineChartSeriesDataItem(series_item_ids[i], values[i], force_shows[i], event_start_ids[i], event_end_ids[i],
                        !event_text_colors[i].HasValue ? Color.Empty : Color.FromArgb((int)event_text_colors[i]),
                        event_descriptions[i], !event_colors[i].HasValue ? Color.Empty : Color.FromArgb((int)event_colors[i]), event_alphas[i]));
                }
            }
        }


        /// <summary>
        /// Save state
        /// </summary>
        /// <returns>state</returns>
        public object SaveViewState()
        {
            int length = Count;

            string[] series_item_ids = new string[length];
            string[] values = new string[length];
            bool[] force_shows = new bool[length];

            string[] event_start_ids = new string[length];
            string[] event_end_ids = new string[length];
            int?[] event_text_colors = new int?[length];
            
            string[] event_descriptions = new string[length];
            int?[] event_colors = new int?[length];
            byte?[] event_alphas = new byte?[length];

            for (int i = 0; i < length; i++)
            {
                series_item_ids[i] = this[i].SeriesItemID;
                values[i] = this[i].Value;
                force_shows[i] = this[i].ForceShow;

                event_start_ids[i] = this[i].EventStartID;
                event_end_ids[i] = this[i].EventEndID;
                // Color.Empty is stored as null so it round-trips as "no color"; Color.Red, for
                // example, is stored as -65536 and reloads as an unnamed color with the same ARGB.
                event_text_colors[i] = this[i].EventTextColor == Color.Empty ? null : (int?)this[i].EventTextColor.ToArgb();
                
                event_descriptions[i] = this[i].EventDescription;
                event_colors[i] = this[i].EventColor == Color.Empty ? null : (int?)this[i].EventColor.ToArgb();
                event_alphas[i] = this[i].EventAlpha;
            }
            return new Triplet(new Triplet(series_item_ids, values, force_shows),
                new Triplet(event_start_ids, event_end_ids, event_text_colors),
                new Triplet(event_descriptions, event_colors, event_alphas)
                );
        }

        /// <summary>
        /// Call after view state is loaded - this will track the collections state from now one, untill 
        /// it is reset by calling LoadViewState method
        /// </summary>
        public void TrackViewState()
        {
            _track_view_state = true;
        }

        /// <summary>
        /// tells if tracking is in progress
        /// </summary>
        public bool IsTrackingViewState
        {
            get
            {
                return this._track_view_state;
            }
        }
        #endregion
    }
}
