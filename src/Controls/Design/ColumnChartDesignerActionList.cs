using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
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
    public class ColumnChartDesignerActionList : DesignerActionList
    {
        #region Private Fields
        private ColumnChart _columnChartControl;
        private ColumnChartDesigner _controlDesigner;
        private DesignerActionUIService _designerActionUISvc;

        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="designer"></param>
        public ColumnChartDesignerActionList(ColumnChartDesigner designer)
            : base(designer.Component)
        {

            // Cache the designer and the control
            this._designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            this._controlDesigner = designer;
            // The cast throws InvalidCastException if the designed component is not a ColumnChart.
            this._columnChartControl = (ColumnChart)this._controlDesigner.Component;

        }

        #region Public Properties

        /// <summary>
        /// Used by Smart tags to show dropdown list to select data source property.
        /// </summary>
        [TypeConverter(typeof(DataSourceIDConverter))]
        public string DataSourceID
        {
            get { return _columnChartControl.DataSourceID; }
            set
            {
                // The value goes through the PropertyDescriptor rather than the property itself so
                // the designer host receives change notifications for it.
                PropertyDescriptor descriptor = TypeDescriptor.GetProperties(_columnChartControl)["DataSourceID"];

                // If no DataSourceID property is found, the value is dropped without an error.
                if (descriptor != null)
                {
                    descriptor.SetValue(_columnChartControl, value);
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// This method is used when user clicks on Add Items smart tag. It opens 
        /// Graphs collection editor and allows him to add graphs
        /// </summary>
        public void AddGraphs()
        {
             // "Graphs" must match the property name on ColumnChart, because the collection editor
             // is found through it.
             EditorServiceContext.EditValue(_controlDesigner, this.Component, "Graphs");
        }
        #endregion


        /// <summary>
        /// Needed to show smart tags links..
        /// </summary>
        /// <returns></returns>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // Create a collection to hold the DesignerActionItem objects
            DesignerActionItemCollection collection = new DesignerActionItemCollection();


            // Add the data source property item to the collection
            DesignerActionPropertyItem dataSourceIDSmartTag = new DesignerActionPropertyItem("DataSourceID",
                                                                                              "Choose Series Data Source",
                                                                                              "Data",
                                                                                              "Select data source for series (X axis)");
            collection.Add(dataSourceIDSmartTag);

            // Add the "Add Graphs" method item to the collection
            DesignerActionMethodItem addGraphsItem = new DesignerActionMethodItem(this, "AddGraphs", "Add Graphs", "Data", true);
            collection.Add(addGraphsItem);


            // The smart tag panel shows the items in the order they were added.
            return collection;
        }
    }
}
