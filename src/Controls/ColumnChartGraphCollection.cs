using System.Collections.Generic;
using System.Web.UI;
using System.Xml;

namespace alvaTro
{
    /// <summary>
    /// Collection for ColumnChartGraphs
    /// </summary>
    public class ColumnChartGraphCollection : List<ColumnChartGraph>, IStateManager
    {

        #region Private Fields
        // You need to Track the viewstate changes
        private bool _track_view_state;
        #endregion


        #region Public Methods

        public virtual XmlNode GetDataXml(XmlDocument xmlDoc, bool graphSettingsInData)
        {
            XmlNode root = xmlDoc.CreateElement("graphs");

            // a new graph holds the default settings
            ColumnChartGraph defaultValues = new ColumnChartGraph();

            // A graph's id is its position. For example, the third graph gets "2", so removing or
            // reordering a graph renumbers every graph after it.
            for (int i = 0; i < Count; i++)
            {
                root.AppendChild(this[i].GetDataXml(xmlDoc, defaultValues, i.ToString(), graphSettingsInData));
            }

            return root;
        }

        /// <summary>
        /// Create XMLNode object in "graphs" XML format
        /// </summary>
        /// <param name="xmlDoc">XMLDocument to append the data to. (Required)</param>
        /// <returns>XMLNode in "graphs" XML format</returns>
        public virtual XmlNode GetSettingsXml(XmlDocument xmlDoc)
        {
            XmlNode root = xmlDoc.CreateElement("graphs");

            // a new graph holds the default settings
            ColumnChartGraph defaultValues = new ColumnChartGraph();

            // The ids are assigned the same way as in GetDataXml, so settings and data refer to
            // the same graph by index.
            for (int i = 0; i < Count; i++)
            {
                root.AppendChild(this[i].GetSettingsXml(xmlDoc, defaultValues, i.ToString()));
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
                // The state is the array from SaveViewState, holding one graph state per graph.
                object[] graphStates = (object[])state;

                // Saved graphs replace any already present.
                Clear();

                for (int i = 0; i < graphStates.Length; i++)
                {
                    // Each graph is a new instance, so references held to graphs from before
                    // loading no longer reach the chart.
                    ColumnChartGraph graph = new ColumnChartGraph();
                    graph.LoadFromViewState(graphStates[i]);
                    Add(graph);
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
            object[] graphStates = new object[count];

            for (int i = 0; i < count; i++)
            {
                graphStates[i] = this[i].GetViewState();
            }

            // An empty collection gives a zero-length array, not null, so loading it still clears
            // the collection.
            return graphStates;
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
