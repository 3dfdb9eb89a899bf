using System.Collections.Generic;
using System.Web.UI;
using System.Xml;
using System.ComponentModel;
using System.Drawing;

namespace alvaTro
{
    /// <summary>
    /// ColumnChartValuesDataItemCollection class
    /// </summary>
    public class ColumnChartValuesDataItemCollection:List<ColumnChartValuesDataItem >,IStateManager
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
            return GetXml(null, null);
        }

        /// <summary>
        /// Returns the XML of the collection
        /// </summary>
        /// <returns>XML of the collections</returns>
        public XmlNode GetXml(XmlDocument xmlDoc)
        {
            return GetXml(xmlDoc, null);
        }

        /// <summary>
        /// Returns the XML of the collection
        /// </summary>
        /// <returns>XML of the collection</returns>
        public XmlNode GetXml(XmlDocument xmlDoc, string graphID)
        {

            // Without a document a fresh one is made, so the returned node belongs to it. A caller
            // adding the node to a different document must import it first.
            if (xmlDoc == null)
            {
                xmlDoc = new XmlDocument();
            }

            XmlElement root = xmlDoc.CreateElement("graph");

            // Null and empty ids both leave out the "gid" attribute.
            if (!string.IsNullOrEmpty(graphID))
            {

                XmlAttribute id = xmlDoc.CreateAttribute("gid");
                id.Value = graphID;
                root.Attributes.Append(id);
            }

            // Create the child elements for root
            foreach (ColumnChartValuesDataItem o in this)
            {
                // Each item builds its node from the same xmlDoc, because nodes from another
                // document cannot be appended to root.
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
            if (state != null)
            {
                Triplet t = (Triplet)state;

                // The saved items replace what is already here, such as items from markup, rather
                // than being merged with them.
                this.Clear();

                // This unpacking must mirror SaveViewState: Triplet(Pair(ids, values),
                // Triplet(Pair(colors, gradients), Pair(startValues, urls), Pair(bullets,
                // bulletUrls)), Triplet(bulletColors, bulletSizes, descriptions)).
                string[] seriesItemIds = (string[])((Pair)t.First).First;
                object[] values = (object[])((Pair)t.First).Second;

                Triplet trip = (Triplet)t.Second;

                int?[] colors = (int?[])((Pair)trip.First).First;
                string[] gradient_fill_colors = (string[])((Pair)trip.First).Second;
                decimal?[] startValues = (decimal?[])((Pair)trip.Second).First;
                string[] urls = (string[])((Pair)trip.Second).Second;
                string[] bullets = (string[])((Pair)trip.Third).First;
                string[] bulletUrls = (string[])((Pair)trip.Third).Second;

                int?[] bulletColors = (int?[])((Triplet)t.Third).First;
                int?[] bulletSizes = (int?[])((Triplet)t.Third).Second;
                string[] descriptions = (string[])((Triplet)t.Third).Third;

                // All arrays are parallel and sized by seriesItemIds. If any array is shorter, the
                // loop throws IndexOutOfRangeException.
                for (int i = 0; i < seriesItemIds.Length; i++)
                {
                    // A null color becomes Color.Empty again, and an empty gradient string becomes
                    // a null ColorCollection. Enum.Parse throws on a bullet name that is null or
                    // not a member.
                    this.Add(new ColumnChartValuesDataItem(seriesItemIds[i], values[i],
                        (colors[i] == null) ? Color.Empty : Color.FromArgb((int)colors[i]),
                        string.IsNullOrEmpty(gradient_fill_colors[i])?null:new ColorCollection(gradient_fill_colors[i]),
                        startValues[i], urls[i], (ColumnChartBulletTypes)System.Enum.Parse(typeof(ColumnChartBulletTypes), bullets[i]), bulletUrls[i],
                        (bulletColors[i] == null) ? Color.Empty : Color.FromArgb((int)bulletColors[i]),
                        bulletSizes[i], descriptions[i]));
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

            // These arrays are typed object[] but created as string[], so the string[] casts in
            // LoadViewState succeed. Storing a non-string in one throws
            // ArrayTypeMismatchException.
            object[] seriesItemIds = new string[count];
            object[] values = new object[count];
            int?[] colors = new int?[count];
            object[] gradient_fill_colors = new string[count];
            decimal?[] startValues = new decimal?[count];
            object[] urls = new string[count];
            object[] bullets = new string[count];
            string[] bulletUrls = new string[count];
            int?[] bulletColors = new int?[count];
            int?[] bulletSizes = new int?[count];
            object[] descriptions = new string[count];

            for (int i = 0; i < count; i++)
            {
                seriesItemIds[i] = this[i].SeriesItemID;
                values[i] = this[i].Value;

                // Color.Empty is stored as null because Color.Empty.ToArgb() is 0, and
                // Color.FromArgb(0) does not equal Color.Empty. A named color comes back as a
                // plain ARGB value.
                colors[i] = (this[i].Color == Color.Empty) ? (int?)null : this[i].Color.ToArgb();

                // LoadViewState rebuilds this with new ColorCollection(string), so this text is
                // all that survives a postback.
                gradient_fill_colors[i] = this[i].GradientFillColors.ToString();

                startValues[i] = this[i].StartValue;
                urls[i] = this[i].Url;
                // The bullet type is kept by member name, so renaming a ColumnChartBulletTypes
                // member breaks loading of state saved earlier.
                bullets[i] = this[i].Bullet.ToString();
                bulletUrls[i] = this[i].BulletUrl;
                bulletColors[i] = (this[i].BulletColor == Color.Empty) ? (int?)null : this[i].BulletColor.ToArgb();
                bulletSizes[i] = this[i].BulletSize;
                descriptions[i] = this[i].Description;
            }

            // The nesting must stay in step with LoadViewState. The whole collection is written
            // whether or not tracking is on.
            return new Triplet(
                new Pair(seriesItemIds, values),
                new Triplet(new Pair(colors, gradient_fill_colors), new Pair(startValues, urls), new Pair(bullets, bulletUrls)),
                new Triplet(bulletColors, bulletSizes, descriptions)
                );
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
