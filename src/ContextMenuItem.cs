using System.Web.UI;
using System.Xml.Serialization;
using System.ComponentModel;

namespace alvaTro
{
    /// <summary>
    /// Context menu item of the chart.
    /// </summary>
    public class ContextMenuItem
    {
        #region Private Fields
        /// <summary>
        /// Both fields are null after the parameterless constructor.
        /// </summary>
        private string _javaScriptFunctionName;
        private string _title;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public ContextMenuItem()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="title">Title of the Menu Item (can't be one of the reserved terms "Show all", "Zoom in", "Zoom out", "Print", "Settings"...)</param>
        /// <param name="javaScriptFunctionName">Name of the JavaScript function to be called if user click menu item</param>
        public ContextMenuItem(string title, string javaScriptFunctionName)
        {
            // Both values are stored as given. Nothing here rejects the reserved titles, so
            // keeping them out is up to the caller.
            this._title = title;
            this._javaScriptFunctionName = javaScriptFunctionName;
        }
        #region Public Properties

        /// <summary>
        /// JavaScript function which will be called when user clicks on this menu
        /// You can pass variables, for example: alert('something')
        /// </summary>
        [Description("JavaScript function which will be called when user clicks on this menu. You can pass variables, for example: alert('something')")]
        public string JavaScriptFunctionName
        {
            // Per its description, this holds a call expression that may include arguments, not
            // just a bare function name.
            get { return _javaScriptFunctionName; }
            set { this._javaScriptFunctionName = value; }
        }

        /// <summary>
        /// Menu item text. Do not use for title: Show all, Zoom in, Zoom out, Print, Settings...
        /// </summary>
        [Description("Menu item text. Do not use for title: Show all, Zoom in, Zoom out, Print, Settings...")]
        public string Title
        {
            // The reserved-title rule in the description is not checked on set either.
            get { return _title; }
            set { this._title = value; }
        }

        #endregion
    }
}
