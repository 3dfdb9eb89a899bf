using System.Collections.Generic;
using System.Web.UI;

namespace alvaTro
{
    /// <summary>
    /// This class inherits List of ContextMenuItem. It is used as collection of custom context menu items of a chart.
    /// </summary>
    public class ContextMenuItemsCollection : List<ContextMenuItem>, IStateManager
    {
        private bool _track_view_state;

        #region IStateManager Members

        /// <summary>
        /// This method is From IStateManager used to load view state of ContextMenuItemsCollection
        /// </summary>
        public void LoadViewState(object state)
        {
            // Null state leaves the current items as they are.
            if (state != null)
            {
                Pair viewStates = (Pair)state;
                // The saved items replace any items already present instead of being added to
                // them.
                this.Clear();

                string[] titles = (string[])viewStates.First;
                string[] functionNames = (string[])viewStates.Second;

                // functionNames is parallel to titles and must be at least as long.
                for (int i = 0; i < titles.Length; i++)
                {
                    this.Add(new ContextMenuItem(titles[i], functionNames[i]));
                }
            }
        }

        /// <summary>
        /// This method is From IStateManager used to save view state of ContextMenuItemsCollection
        /// </summary>
        public object SaveViewState()
        {
            int iCount = this.Count;

            string[] titles = new string[iCount];
            string[] functionNames = new string[iCount];

            for (int i = 0; i < iCount; i++)
            {
                titles[i] = this[i].Title;
                functionNames[i] = this[i].JavaScriptFunctionName;
            }

            // LoadViewState expects First to hold titles and Second to hold function names. An
            // empty collection saves two zero-length arrays.
            return new Pair(titles, functionNames);
        }

        /// <summary>
        /// This method is From IStateManager used to enable tracking view state of ContextMenuItemsCollection
        /// </summary>
        public void TrackViewState()
        {
            this._track_view_state = true;
        }

        /// <summary>
        /// This property is From IStateManager used to check if ContextMenuItemsCollection is tracking view state
        /// </summary>
        public bool IsTrackingViewState
        {
            get { return this._track_view_state; }
        }
        #endregion
    }
}
