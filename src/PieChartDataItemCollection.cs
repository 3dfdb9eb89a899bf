using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using System.Web.UI;
using System.Xml;

namespace alvaTro
{
    /// <summary>
    /// This class inherits List<PieChartDataItem> and IStateManager. It is used as the collection of slices of a pie chart.
    /// </summary>
    public class PieChartDataItemCollection : List<PieChartDataItem>, IStateManager
    {

        /// <summary>
        /// This method returns XML string of PieChartDataItem collection
        /// </summary>
        public XmlNode GetItemsXml()
        {
            // The new document only creates the node; the node is not appended to it.
            return GetItemsXml(new XmlDocument());
        }

        /// <summary>
        /// This method returns XML node of PieChartDataItem collection
        /// </summary>
        public XmlNode GetItemsXml(XmlDocument xmlDoc)
        {
            // A null document throws NullReferenceException here.
            XmlElement newNode = xmlDoc.CreateElement("pie");

            foreach (PieChartDataItem item in this)
            {
                newNode.AppendChild(item.GetItemXml(xmlDoc));
            }

            return newNode;
        }

        #region IStateManager Members

        private bool _track_view_state;

        /// <summary>
        /// This method is From IStateManager used to load view state of PieChartDataItemCollection
        /// </summary>
        public void LoadViewState(object state)
        {
            if (state != null)
            {
                // Layout: three Pairs of titles and values, urls and descriptions, then alphas and
                // pull-outs, in the order SaveViewState builds them.
                Triplet viewStates = (Triplet)state;
                // Cleared first so loaded state replaces the slices rather than adding to them.
                this.Clear();

                string[] titles = (string[])((Pair)viewStates.First).First;
                object[] values = (object[])((Pair)viewStates.First).Second;
                string[] urls = (string[])((Pair)viewStates.Second).First;
                string[] descriptions = (string[])((Pair)viewStates.Second).Second;
                Byte?[] alphas = (Byte?[])((Pair)viewStates.Third).First;
                bool?[] pullOut = (bool?[])((Pair)viewStates.Third).Second;

                // The length of the titles array drives the loop, so every other array must be at
                // least as long.
                for (int i = 0; i < titles.Length; i++)
                {
                    this.Add(new PieChartDataItem(titles[i], values[i], urls[i], descriptions[i], alphas[i], pullOut[i]));
                }
            }
        }

        /// <summary>
        /// This method is From IStateManager used to save view state of PieChartDataItemCollection
        /// </summary>
        public object SaveViewState()
        {
            int iCount = this.Count;
            
            // Created as string[] behind object[] so the string[] casts in LoadViewState succeed.
            object[] titles = new string[iCount];
            object[] values = new object[iCount];
            object[] urls = new string[iCount];
            object[] descriptions = new string[iCount];
            Byte?[] alphas = new Byte?[iCount];
            bool?[] pullOut = new bool?[iCount];

            for (int i = 0; i < iCount; i++)
            {
                titles[i] = this[i].Title;
                values[i] = this[i].Value;
                urls[i] = this[i].Url;
                descriptions[i] = this[i].Description;
                alphas[i] = this[i].Alpha;
                pullOut[i] = this[i].PullOut;
            }

            return new Triplet(new Pair(titles, values), new Pair(urls, descriptions), new Pair(alphas, pullOut));
        }

        /// <summary>
        /// This method is From IStateManager used to enable tracking view state of PieChartDataItemCollection
        /// </summary>
        public void TrackViewState()
        {
            // Sets a flag that only IsTrackingViewState reports.
            this._track_view_state = true;
        }

        /// <summary>
        /// This property is From IStateManager used to check if PieChartDataItemCollection is tracking view state
        /// </summary>
        public bool IsTrackingViewState
        {
            get { return this._track_view_state; }
        }
        #endregion
    }
}
