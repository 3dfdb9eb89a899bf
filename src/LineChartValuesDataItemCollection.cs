using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using alvaTro;

namespace alvaTro
{
    public class LineChartValuesDataItemCollection : List<LineChartValuesDataItem>, System.Web.UI.IStateManager
    {
        private bool _track_view_state = false;

        /// <summary>
        /// GetXml
        /// </summary>
        /// <returns></returns>
        public XmlNode GetXml()
        {
            return GetXml(null, null);

        }

        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        public XmlNode GetXml(XmlDocument xmlDoc)
        {
            return GetXml(xmlDoc, null);
        }

        /// <summary>
        /// Get_Xml
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="graphID"></param>
        /// <returns></returns>
        public XmlNode GetXml(XmlDocument xmlDoc, string graphID)
        {
            if (xmlDoc == null)
            {
                xmlDoc = new XmlDocument();
            }
            XmlElement graph = xmlDoc.CreateElement("graph");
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
                Triplet combo = (Triplet)state;
                this.Clear();

                string[] tmpSerieItemID = (string[])((Pair)combo.First).First;
                object[] tmpValue = (object[])((Pair)combo.First).Second;

                Triplet lineChartValues = (Triplet)combo.Second;
                string[] tmpUrl = (string[])lineChartValues.First;
                string[] tmpBulletType = (string[])lineChartValues.Second;

                string[] tmpDescr = (string[])lineChartValues.Third;

                Nullable<int>[] tmpBulletColor = (Nullable<int>[])((Triplet)combo.Third).First;
                Nullable<int>[] tmpBulletSize = (Nullable<int>[])((Triplet)combo.Third).Second;
                string[] tmpBulletUrl = (string[])((Triplet)combo.Third).Third;

                for (int i = 0; i < tmpSerieItemID.Length; i++)
                {
                    this.Add(
                        new LineChartValuesDataItem(
                            tmpSerieItemID[i],
                            tmpValue[i],
                            tmpUrl[i],
                            (LineChartBulletTypes)Enum.Parse(typeof(LineChartBulletTypes), tmpBulletType[i]),
                            tmpDescr[i],
                            tmpBulletColor[i] == null ? Color.Empty : Color.FromArgb((int)tmpBulletColor[i]),
                            (Nullable<int>)tmpBulletSize[i],
                            (string)tmpBulletUrl[i])
                    );
                }
            }

        }

        public object SaveViewState()
        {

            int itemCount = this.Count;
            object[] tmpSerieItemID = new string[itemCount];
            object[] tmpValue = new object[itemCount];

            object[] tmpUrl = new string[itemCount];
            object[] tmpBulletType = new string[itemCount];
            object[] tmpDescr = new string[itemCount];

            Nullable<int>[] tmpBulletColor = new Nullable<int>[itemCount];
            Nullable<int>[] tmpBulletSize = new Nullable<int>[itemCount];
            object[] tmpBulletUrl = new string[itemCount];

            for (int i = 0; i < itemCount; i++)
            {
                tmpSerieItemID[i] = this[i].SeriesItemID;
                tmpValue[i] = this[i].Value;

                tmpUrl[i] = this[i].Url;
                tmpBulletType[i] = this[i].Bullet.ToString();
                tmpDescr[i] = this[i].Description;

                if (this[i].BulletColor == Color.Empty)
                {
                    tmpBulletColor[i] = null;
                }
                else
                {
                    tmpBulletColor[i] = this[i].BulletColor.ToArgb();
                }
                tmpBulletSize[i] = this[i].BulletSize;
                tmpBulletUrl[i] = this[i].BulletUrl;
            }

            return new Triplet(
                                new Pair(
                                    tmpSerieItemID, tmpValue
                                ),
                                new Triplet(
                                    tmpUrl, tmpBulletType, tmpDescr
                                ),
                                new Triplet(
                                    tmpBulletColor, tmpBulletSize, tmpBulletUrl
                                )
                            );
        }

        public void TrackViewState()
        {
            this._track_view_state = true;
        }

        public bool IsTrackingViewState
        {
            get { return this._track_view_state; }
        }

        #endregion
    }
}
