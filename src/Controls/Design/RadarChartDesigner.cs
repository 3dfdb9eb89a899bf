/*
 * Gives RadarChart controls their design-time smart tag: each read of ActionLists returns a new
 * collection holding one RadarChartDesignerActionList for this designer.
 */
using System.ComponentModel.Design;
using System.Web.UI.Design.WebControls;

namespace alvaTro
{
    public class RadarChartDesigner : DataBoundControlDesigner
    {
        #region Public Properties

        /// <summary>
        /// Registers Smart Tag Verbs
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                DesignerActionListCollection actions = new DesignerActionListCollection();
                // The action list casts this designer's component to RadarChart, so the designer
                // must be attached to one.
                actions.Add(new RadarChartDesignerActionList(this));
                return actions;
            }
        }

        #endregion
    }
}
