using System;
using System.Collections.Generic;
using System.Drawing;
using System.Web.UI;
using System.Xml;

namespace alvaTro
{
    /// <summary>
    /// This class inherits List of XyChartDataItem and implements the IStateManager interface.
    /// It is used as the collection of points of an xy graph.
    /// </summary>
    public class XyChartDataItemCollection : List<XyChartDataItem>, IStateManager
    {
        private bool _track_view_state;

        /// <summary>
        /// Returns the points of the graph as XML node
        /// </summary>
        public XmlNode GetXml(XmlDocument xmlDoc, string graphID, XyChartValueDataTypes xType, XyChartValueDataTypes yType, string durationInputFormat)
        {
            // Every call builds a new "graph" element, so the caller must append it.
            XmlElement newNode = xmlDoc.CreateElement("graph");

            // The gid attribute appears only for a non-empty graphID. With a null or empty ID the
            // element has no gid at all.
            if (!string.IsNullOrEmpty(graphID))
            {
                XmlAttribute gidAttribute = xmlDoc.CreateAttribute("gid");
                gidAttribute.Value = graphID;
                newNode.Attributes.Append(gidAttribute);
            }

            foreach (XyChartDataItem dataItem in this)
            {
                newNode.AppendChild(dataItem.GetXml(xmlDoc, xType, yType, durationInputFormat));
            }

            return newNode;
        }

        #region IStateManager Members

        /// <summary>
        /// This method is From IStateManager used to load view state of XyChartDataItemCollection
        /// </summary>
        public void LoadViewState(object state)
        {
            // A null state leaves the current items as they are.
            if (state != null)
            {
                // This layout must match SaveViewState exactly: a Triplet of (xs, ys, values),
                // (bullets, bullet_urls, bullet_sizes) and (bullet_colors, bullet_alphas,
                // Pair(urls, descriptions)).
                Triplet viewStates = (Triplet)state;
                // Loaded items replace the existing ones instead of adding to them.
                this.Clear();

                object[] xs = (object[])((Triplet)viewStates.First).First;
                object[] ys = (object[])((Triplet)viewStates.First).Second;
                object[] values = (object[])((Triplet)viewStates.First).Third;
                string[] bullets = (string[])((Triplet)viewStates.Second).First;
                string[] bullet_urls = (string[])((Triplet)viewStates.Second).Second;
                int?[] bullet_sizes = (int?[])((Triplet)viewStates.Second).Third;
                int?[] bullet_colors = (int?[])((Triplet)viewStates.Third).First;
                byte?[] bullet_alphas = (byte?[])((Triplet)viewStates.Third).Second;
                string[] urls = (string[])((Pair)((Triplet)viewStates.Third).Third).First;
                string[] descriptions = (string[])((Pair)((Triplet)viewStates.Third).Third).Second;

                // Each array must hold as many entries as xs, since all are indexed by the same i.
                for (int i = 0; i < xs.Length; i++)
                {
                    // Bullets come back from their enum names through Enum.Parse. A null colour
                    // becomes Color.Empty again, and any other colour is rebuilt from its ARGB
                    // value.
                    this.Add(new XyChartDataItem(xs[i], ys[i], values[i],
                        (XyChartBulletTypes)Enum.Parse(typeof(XyChartBulletTypes), bullets[i]), bullet_urls[i], bullet_sizes[i],
                        (bullet_colors[i] == null ? Color.Empty : Color.FromArgb((int)bullet_colors[i])), bullet_alphas[i],
                        urls[i], descriptions[i]));
                }
            }
        }

        /// <summary>
        /// This method is From IStateManager used to save view state of XyChartDataItemCollection
        /// </summary>
        public object SaveViewState()
        {
            int iCount = this.Count;

            object[] xs = new object[iCount];
            object[] ys = new object[iCount];
            object[] values = new object[iCount];
            string[] bullets = new string[iCount];
            string[] bullet_urls = new string[iCount];
            int?[] bullet_sizes = new int?[iCount];
            int?[] bullet_colors = new int?[iCount];
            byte?[] bullet_alphas = new byte?[iCount];
            string[] urls = new string[iCount];
            string[] descriptions = new string[iCount];

            for (int i = 0; i < iCount; i++)
            {
                xs[i] = this[i].X;
                ys[i] = this[i].Y;
                values[i] = this[i].Value;
                bullets[i] = this[i].Bullet.ToString();
                bullet_urls[i] = this[i].BulletUrl;
                bullet_sizes[i] = this[i].BulletSize;
                // Color.Empty is saved as null because Color.FromArgb(Color.Empty.ToArgb()) would
                // not compare equal to Color.Empty when loaded.
                bullet_colors[i] = (this[i].BulletColor == Color.Empty) ? (int?)null : this[i].BulletColor.ToArgb();
                bullet_alphas[i] = this[i].BulletAlpha;
                urls[i] = this[i].Url;
                descriptions[i] = this[i].Description;
            }

            // Changing the order or nesting here also needs the same change in LoadViewState.
            return new Triplet(new Triplet(xs, ys, values), new Triplet(bullets, bullet_urls, bullet_sizes),
                new Triplet(bullet_colors, bullet_alphas, new Pair(urls, descriptions)));
        }

        /// <summary>
        /// This method is From IStateManager used to enable tracking view state of XyChartDataItemCollection
        /// </summary>
        public void TrackViewState()
        {
            // The flag is only reported back; SaveViewState saves every item whether or not
            // tracking is on.
            this._track_view_state = true;
        }

        /// <summary>
        /// This property is From IStateManager used to check if XyChartDataItemCollection is tracking view state
        /// </summary>
        public bool IsTrackingViewState
        {
            get { return this._track_view_state; }
        }
        #endregion
    }
}
