/*
 * Builds the chart's design-time smart-tag panel: a data source picker and an action that opens
 * the editor for the chart's Graphs property. The constructor caches the designer and the chart
 * component, and the panel items bind by name to the DataSourceID property and the AddGraphs
 * method below.
 */
using System.ComponentModel.Design;
using System.Web.UI.WebControls;
using System.Web.UI.Design.WebControls;
using System.ComponentModel;
using System.Web.UI.Design;
using System;
using System.Web;

namespace alvaTro
{
	public class LineChartDesignerActionList : DesignerActionList
	{
        private LineChartDesigner _controlDesigner;
		private DesignerActionUIService _designerActionUISvc ;
        private LineChart _lineChartControl;

        public LineChartDesignerActionList(LineChartDesigner designer) : base(designer.Component)
        {
			_designerActionUISvc = this.GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            _controlDesigner = designer;
            _lineChartControl = (LineChart)_controlDesigner.Component;
        }


		public void AddGraphs()
		{
			// Opens the designer's editor for the component's "Graphs" property; the string must
			// match that property name exactly.
			EditorServiceContext.EditValue(_controlDesigner, this.Component, "Graphs");
		}


		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection actionItems = new DesignerActionItemCollection();

            DesignerActionPropertyItem dataSourcePropertyActionItem = new DesignerActionPropertyItem("DataSourceID",
				"Choose Series Data Source", "Data", "Select data source for series (X axis)");
			actionItems.Add(dataSourcePropertyActionItem);

			// "AddGraphs" must name the public method above; the final true also lists the action
			// as a designer verb.
			DesignerActionMethodItem editGraphsActionItem = new DesignerActionMethodItem(this, "AddGraphs", "Add Graphs", "Data", true);
			actionItems.Add(editGraphsActionItem);

			return actionItems;
		}

		#region Action list item methods and properties

		[TypeConverter(typeof(DataSourceIDConverter))]
        public string DataSourceID
        {
            get
            {
				return _lineChartControl.DataSourceID;
            }
            set
            {
				// Setting through the property descriptor lets the designer see a component
				// change, unlike plain assignment; if no DataSourceID property is found, the value
				// is dropped.
				PropertyDescriptor dataSourcePropDesc = TypeDescriptor.GetProperties(_lineChartControl)["DataSourceID"];
                if (dataSourcePropDesc != null)
                {
					dataSourcePropDesc.SetValue(_lineChartControl, value);
                }
            }
        }
		#endregion
	}
}
