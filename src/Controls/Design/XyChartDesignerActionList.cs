using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Web.UI.Design.WebControls;

namespace alvaTro
{
    /// <summary>
    /// Used for creating Design Actions - smart tags which help developer graphicaly 
    /// set properties
    /// </summary>
    public class XyChartDesignerActionList : DesignerActionList
    {
        private XyChartDesigner _controlDesigner;
        private DesignerActionUIService _designerActionUISvc;
        private XyChart _xyChartControl;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="designer"></param>
        public XyChartDesignerActionList(XyChartDesigner designer)
            : base(designer.Component)
        {

            // Cache the designer and the control
            this._designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            this._controlDesigner = designer;
            // The cast throws InvalidCastException if the designed component is not an XyChart.
            this._xyChartControl = (XyChart)this._controlDesigner.Component;
        }

        #region Private Methods
        /// <summary>
        /// This method is used when user clicks on Add Items smart tag. It opens 
        /// Graphs collection editor and allows him to add graphs
        /// </summary>
        public void AddGraphs()
        {
            // "Graphs" must match the property name on XyChart.
            EditorServiceContext.EditValue(_controlDesigner, this.Component, "Graphs");
        }
        #endregion


        /// <summary>
        /// Needed to show smart tags links
        /// </summary>
        /// <returns></returns>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // Create a collection to hold the DesignerActionItem objects
            DesignerActionItemCollection collection = new DesignerActionItemCollection();

            // Add the "Add Graphs" method item to the collection
            DesignerActionMethodItem addGraphsItem = new DesignerActionMethodItem(this, "AddGraphs", "Add Graphs", "Data", true);
            collection.Add(addGraphsItem);

            // Only the graphs editor is offered, with no data source picker.
            return collection;
        }
    }
}
