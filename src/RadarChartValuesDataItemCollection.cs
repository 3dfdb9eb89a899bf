using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using System.Drawing;

using System.Web.UI;
using System.Xml;

namespace alvaTro
{
    /// <summary>
    /// This class inherits List of RadarChartValuesDataItem and implements the IStateManager interface.
    /// It is used as the collection of values of a radar chart graph.
    /// </summary>
    public class RadarChartValuesDataItemCollection : List<RadarChartValuesDataItem>,IStateManager
    {
        private bool _track_view_state;

        /// <summary>
        /// This is an add-on method to return XML string of RadarChartValuesDataItem collection based on property values 
        /// </summary>
        public XmlNode GetXml()
        {
            return GetXml(null, null);
        }

        /// <summary>
        /// This is an add-on method to return XML string of RadarChartValuesDataItem collection based on property values 
        /// </summary>
        public XmlNode GetXml(XmlDocument xmlDoc)
        {
            return GetXml(xmlDoc, null);
        }

        /// <summary>
        /// This is an add-on method to return XML string of RadarChartValuesDataItem collection based on property values 
        /// </summary>
        public XmlNode GetXml(XmlDocument xmlDoc, string graphID)
        {
            // With no document given, a new one is created. The returned node belongs to that
            // document and must be imported before it is appended to another one.
            if (xmlDoc == null)
			{
				xmlDoc = new XmlDocument();
			}

			XmlElement newNode = xmlDoc.CreateElement("graph");

			// The gid attribute is left out for a null or empty graphID.
			if (!string.IsNullOrEmpty(graphID))
			{
				XmlAttribute gidAttribute = xmlDoc.CreateAttribute("gid");
				gidAttribute.Value = graphID;
				newNode.Attributes.Append(gidAttribute);
			}

			// Items are written in list order.
			foreach (RadarChartValuesDataItem dataItem in this)
			{
				newNode.AppendChild(dataItem.GetXml(xmlDoc));
			}

			return newNode;
        }

        #region IStateManager Members

        /// <summary>
        /// This method is From IStateManager used to load view state of RadarChartValuesDataItemCollection
        /// </summary>
        public void LoadViewState(object state)
        {
            if (state != null)
            {
                // The shape must match SaveViewState exactly: Pair(ids, values), then
                // Triplet(urls, bullets, bullet urls), then Triplet(colors, sizes, descriptions).
                // Changing only one side breaks loading on postback.
                Triplet viewStates = (Triplet)state;
                // Existing items are replaced. A null state leaves the list as it is.
                this.Clear();

                String[] axisItemIds = (string[])((Pair)viewStates.First).First;
                Object[] values = (object[])((Pair)viewStates.First).Second;
                Triplet mixedViewState = (Triplet)viewStates.Second;
                String[] urls = (string[])mixedViewState.First;
                String[] bullets = (string[])mixedViewState.Second;
                String[] bullet_urls = (string[])mixedViewState.Third;
                int?[] bullet_colors = (int?[])((Triplet)viewStates.Third).First;
                int?[] bullet_sizes = (int?[])((Triplet)viewStates.Third).Second;
                string[] descriptions = (string[])((Triplet)viewStates.Third).Third;

                // The arrays are parallel, and the id array's length drives the loop.
                for (int i = 0; i < axisItemIds.Length; i++)
                {
                    // A bullet name that no longer exists makes Enum.Parse throw. A null color
                    // means Color.Empty.
                    this.Add(new RadarChartValuesDataItem(axisItemIds[i], values[i], urls[i],
                        (RadarChartBulletTypes)Enum.Parse(typeof(RadarChartBulletTypes),  bullets[i]), bullet_urls[i],
                        (bullet_colors[i] == null ? Color.Empty : Color.FromArgb((int)bullet_colors[i])), bullet_sizes[i],
                        descriptions[i]));
                }
            }
        }

        /// <summary>
        /// This method is From IStateManager used to save view state of RadarChartValuesDataItemCollection
        /// </summary>
        public object SaveViewState()
        {
            int iCount = this.Count;

            // Declared as object[] but created as string[], so the casts to string[] in
            // LoadViewState succeed. Storing a non-string in one of these arrays would throw
            // ArrayTypeMismatchException.
            object[] axisItemIds = new string[iCount];
            object[] values = new object[iCount];
            object[] urls = new string[iCount];
            object[] bullets = new string[iCount];
            object[] bullet_urls = new string[iCount];
            int?[] bullet_colors = new int?[iCount];
            int?[] bullet_sizes = new int?[iCount];
            object[] descriptions = new string[iCount];

            for (int i = 0; i < iCount; i++)
            {
                axisItemIds[i] = this[i].AxisItemID;
                // Values go into view state as they are, so they must be serializable by the
                // page's state formatter.
                values[i] = this[i].Value;
                urls[i] = this[i].Url;
                bullets[i] = this[i].Bullet.ToString();
                bullet_urls[i] = this[i].BulletUrl;
                // Empty is saved as null because Empty.ToArgb() is 0, the same as transparent
                // black, and the two could not be told apart on reload.
                if (this[i].BulletColor == Color.Empty)
                {
                    bullet_colors[i] = null;
                }
                else
                {
                    // Only the ARGB value survives. A named color such as Red comes back unnamed
                    // but with the same ARGB, and GetXml renders it the same way.
                    bullet_colors[i] = this[i].BulletColor.ToArgb();
                }
                bullet_sizes[i] = this[i].BulletSize;
                descriptions[i] = this[i].Description;
            }

            return new Triplet(new Pair(axisItemIds, values), new Triplet(urls, bullets, bullet_urls), new Triplet(bullet_colors, bullet_sizes, descriptions));
        }

        /// <summary>
        /// This method is From IStateManager used to enable tracking view state of RadarChartValuesDataItemCollection
        /// </summary>
        public void TrackViewState()
        {
            this._track_view_state = true;
        }

        /// <summary>
        /// This property is From IStateManager used to check if RadarChartValuesDataItemCollection is tracking view state
        /// </summary>
        public bool IsTrackingViewState
        {
            get { return this._track_view_state; }
        }
        #endregion
    }
}
