using System.Drawing;
using System.Web.UI;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;

namespace alvaTro
{
    /// <summary>
    /// Collection of <see cref="Color">Colors</see>
    /// </summary>
    public class ColorCollection : List<Color>, IStateManager
    {
        private bool _track_view_state;

        /// <summary>
        /// Default constructor
        /// </summary>
        public ColorCollection()
        {
            _track_view_state = false;
        }

        /// <summary>
        /// Constructor that also assings string (comma separated) to the collection
        /// </summary>
        /// <param name="colors">comma separated color string</param>
        public ColorCollection(string colors)
        {
            if (!string.IsNullOrEmpty(colors))
            {
                foreach (string s in colors.Split(','))
                {
                    // Each piece is trimmed, so "Red, #00FF00" gives two colors as well as
                    // "Red,#00FF00".
                    this.Add(System.Drawing.ColorTranslator.FromHtml(s.Trim()));
                }
            }
        }

        #region IStateManager Members
        /// <summary>
        /// Loads items from saved state
        /// </summary>
        /// <param name="state">Saved state</param>
        public void LoadViewState(object state)
        {
            if (state != null)
            {
                // The state must be the int[] built by SaveViewState; any other type makes this
                // cast throw.
                int[] colors = (int[])state;

                // Loading replaces the current items instead of appending to them.
                this.Clear();

                for (int i = 0; i < colors.Length; i++)
                {
                    this.Add(Color.FromArgb(colors[i]));
                }
            }
        }

        /// <summary>
        /// Save state
        /// </summary>
        /// <returns>state</returns>
        public object SaveViewState()
        {
            int length = this.Count;

            int[] colors = new int[length];

            for (int i = 0; i < length; i++)
            {
                // Each color is packed into one int with alpha in the top byte, e.g. opaque red
                // gives 0xFFFF0000.
                colors[i] = this[i].ToArgb();
            }
     
            return colors;
        }
        #endregion

        /// <summary>
        /// Returns string value (comma separated colors)
        /// </summary>
        public override string ToString()
        {
            string s = string.Empty;

            foreach (Color c in this)
            {
                // Rebuilding from ARGB drops the known-color name, so ToHtml writes hex (Color.Red
                // gives "#FF0000", not "Red"). The comma is added only after the first item, and
                // an empty collection gives an empty string.
                s += (string.IsNullOrEmpty(s) ? string.Empty : ",") + System.Drawing.ColorTranslator.ToHtml(Color.FromArgb(c.ToArgb()));
            }

            return s;
        }

        /// <summary>
        /// Call after view state is loaded - this will track the collections state from now one, untill 
        /// it is reset by calling LoadViewState method
        /// </summary>
        public void TrackViewState()
        {
            _track_view_state = true;
        }

        /// <summary>
        /// tells if tracking is in progress
        /// </summary>
        public bool IsTrackingViewState
        {
            get
            {
                return this._track_view_state;
            }
        }
    }
}
