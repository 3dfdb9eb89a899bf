using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace alvaTro
{
	/// <summary>
	/// DesignerActionList implementation for RadarChartDesigner.
	/// </summary>
	public class RadarChartDesignerActionList : DesignerActionList
	{
		private RadarChartDesigner _controlDesigner;
		private DesignerActionUIService _designerActionUISvc;
		private RadarChart _radarChartControl;

		/// <summary>
		/// Default RadarChartDesignerActionList constructor.
		/// </summary>
		/// <param name="designer">Designer the action list is opened for.</param>
		public RadarChartDesignerActionList(RadarChartDesigner designer) : base(designer.Component)
		{
			// Cache a reference to DesignerActionUIService so that the
			// DesigneractionList can be refreshed.
			this._designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
			this._controlDesigner = designer;
			// The cast throws InvalidCastException if the designed component is not a RadarChart.
			this._radarChartControl = (RadarChart)_controlDesigner.Component;
		}

		/// <summary>
		/// Displays a dialog for adding new graphs
		/// </summary>
		public void AddGraphs()
		{
			// "Graphs" must match the property name on RadarChart.
			EditorServiceContext.EditValue(_controlDesigner, this.Component, "Graphs");
		}

		/// <summary>
		/// Returns items in the smart panel.
		/// </summary>
		/// <returns></returns>
		override public DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection actionItems = new DesignerActionItemCollection();

			// "DataSourceID" must match the property on this class, since the smart tag binds to
			// it by name.
			DesignerActionPropertyItem dataSourceIDItem = new DesignerActionPropertyItem("DataSourceID", "Choose Axes Data Source", "Data", "Select data source for axes");
			actionItems.Add(dataSourceIDItem);

			// "AddGraphs" must match the method name. true also offers the action as a designer
			// verb.
			DesignerActionMethodItem addGraphsItem = new DesignerActionMethodItem(this, "AddGraphs", "Add Graphs", "Data", true);
			actionItems.Add(addGraphsItem);

			return actionItems;
		}

		/// <summary>
		/// Gets or sets DataSourceID value.
		/// </summary>
		[TypeConverter(typeof(System.Web.UI.Design.WebControls.DataSourceIDConverter))]
		public string DataSourceID
		{
			get
			{
				return _radarChartControl.DataSourceID;
			}
			set
			{
				// The value goes through the PropertyDescriptor so the designer host receives
				// change notifications. If the property is not found, the value is dropped.
				PropertyDescriptor prop = TypeDescriptor.GetProperties(_radarChartControl)["DataSourceID"];

				if (prop != null)
				{
					prop.SetValue(_radarChartControl, value);
				}
			}
		}
	}
}
