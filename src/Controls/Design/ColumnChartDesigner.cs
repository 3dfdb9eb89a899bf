/*
 * Supplies this data-bound control designer's smart-tag actions. Each read of ActionLists builds a
 * new collection holding one ColumnChartDesignerActionList, which wraps this designer.
 */
using System.ComponentModel.Design;

namespace alvaTro
{
	public class ColumnChartDesigner : System.Web.UI.Design.WebControls.DataBoundControlDesigner {
	    public override DesignerActionListCollection ActionLists
        {
            get
            {
                DesignerActionListCollection actionLists = new DesignerActionListCollection();
                actionLists.Add(new ColumnChartDesignerActionList(this));
                return actionLists;
            }
        }
    }
}
