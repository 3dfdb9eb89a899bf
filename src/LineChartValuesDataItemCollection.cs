/*
 * Holds the values of one line graph, turns them into a graph XML element, and keeps them in view
 * state. GetXml writes a graph element with an optional gid attribute and then each item's own XML
 * in list order. SaveViewState splits every item's fields into parallel arrays grouped as a
 * Triplet of a Pair and two Triplets, and LoadViewState reads the same layout back to rebuild the
 * items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;

namespace alvaTro
{
    public class LineChartValuesDataItemCollection : List<LineChartValuesDataItem>, System.Web.UI.IStateManager
    {
        /// <summary>
        /// This flag is set by TrackViewState and only reported by IsTrackingViewState. No other
        /// code in this class reads it.
        /// </summary>
        private bool _track_view_state = false;

        /// <summary>
        /// GetXml
        /// </summary>
        /// <returns></returns>
        public XmlNode GetXml()
        {
            // Both shorter overloads delegate to the full GetXml with nulls for the missing
            // arguments.
            return GetXml(null, null);

        }

        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        public XmlNode GetXml(XmlDocument xmlDoc)
        {
            return GetXml(xmlDoc, null);
        }

        /// <summary>
        /// GetXml
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="graphID"></param>
        /// <returns></returns>
        public XmlNode GetXml(XmlDocument xmlDoc, string graphID)
        {
            // When no document is passed a new one is created. The returned node then belongs to
            // that document and must be imported before it can join another.
            if (xmlDoc == null)
            {
                xmlDoc = new XmlDocument();
            }
            XmlElement graph = xmlDoc.CreateElement("graph");
            // The gid attribute is written only for a non-empty graphID. Null or "" gives a bare
            // graph element.
            if (!string.IsNullOrEmpty(graphID))
            {
                XmlAttribute graphIDAtt = xmlDoc.CreateAttribute("gid");
                graphIDAtt.Value = graphID;
                graph.Attributes.Append(graphIDAtt);
            }

            // value
            foreach (LineChartValuesDataItem lineValue in this)
            {
                graph.AppendChild(lineValue.GetXml(xmlDoc));
            }
            return graph;
        }

        #region IStateManager Members

        /// <summary>
        /// LoadViewState
        /// </summary>
        /// <param name="state"></param>
        public void LoadViewState(object state)
        {
            if (state != null)
            {
                // The layout must match SaveViewState: First is a Pair of item IDs and values,
                // Second holds URLs, bullet names and descriptions, Third holds bullet colors,
                // sizes and bullet URLs.
                Triplet combo = (Triplet)state;
                // Existing items are discarded, so loading replaces the whole content instead of
                // appending.
                this.Clear();

                string[] seriesItemIDs = (string[])((Pair)combo.First).First;
                object[] values = (object[])((Pair)combo.First).Second;

                string[] urls = (string[])((Triplet)combo.Second).First;
                string[] bullets = (string[])((Triplet)combo.Second).Second;
                string[] descriptions = (string[])((Triplet)combo.Second).Third;

                Nullable<int>[] bulletColors = (Nullable<int>[])((Triplet)combo.Third).First;
                Nullable<int>[] bulletSizes = (Nullable<int>[])((Triplet)combo.Third).Second;
                string[] bulletUrls = (string[])((Triplet)combo.Third).Third;

                // The item count comes from the ID array. All the arrays were saved with the same
                // length, one slot per item.
                for (int i = 0; i < seriesItemIDs.Length; i++)
                {
                    // Bullets come back from their saved names with Enum.Parse, so "Round" becomes
                    // LineChartBulletTypes.Round. A null color slot becomes Color.Empty, and any
                    // other value is rebuilt with Color.FromArgb.
                    this.Add(
                        new LineChartValuesDataItem(
                            seriesItemIDs[i],
                            values[i],
                            urls[i],
                            (LineChartBulletTypes)Enum.Parse(typeof(LineChartBulletTypes), bullets[i]),
                            descriptions[i],
                            bulletColors[i] == null ? Color.Empty : Color.FromArgb((int)bulletColors[i]),
                            bulletSizes[i],
                            bulletUrls[i])
                    );
                }
            }

        }

        public object SaveViewState()
        {

            int itemCount = this.Count;
            // These are real string[] arrays typed as object[]. That lets LoadViewState cast them
            // back to string[], but it also means only strings or null can be stored in them.
            object[] seriesItemIDs = new string[itemCount];
            object[] values = new object[itemCount];

            object[] urls = new string[itemCount];
            object[] bullets = new string[itemCount];
            object[] descriptions = new string[itemCount];

            Nullable<int>[] bulletColors = new Nullable<int>[itemCount];
            Nullable<int>[] bulletSizes = new Nullable<int>[itemCount];
            object[] bulletUrls = new string[itemCount];

            for (int i = 0; i < itemCount; i++)
            {
                seriesItemIDs[i] = this[i].SeriesItemID;
                values[i] = this[i].Value;

                urls[i] = this[i].Url;
                bullets[i] = this[i].Bullet.ToString();
                descriptions[i] = this[i].Description;

                // Color.Empty is saved as null so that it can be told apart from a real color. For
                // example, Color.Red is stored as its ARGB int, -65536.
                if (this[i].BulletColor == Color.Empty)
                {
                    bulletColors[i] = null;
                }
                else
                {
                    bulletColors[i] = this[i].BulletColor.ToArgb();
                }
                bulletSizes[i] = this[i].BulletSize;
                bulletUrls[i] = this[i].BulletUrl;
            }

            // The nesting groups the item fields three by three. LoadViewState unpacks them in
            // exactly this order.
            return new Triplet(
                                new Pair(
                                    seriesItemIDs, values
                                ),
                                new Triplet(
                                    urls, bullets, descriptions
                                ),
                                new Triplet(
                                    bulletColors, bulletSizes, bulletUrls
                                )
                            );
        }

        public void TrackViewState()
        {
            // Only the flag is set. The items themselves keep no tracking state.
            this._track_view_state = true;
        }

        public bool IsTrackingViewState
        {
            get { return this._track_view_state; }
        }

        #endregion
    }
}
