using System.Collections.Generic;
using System.Web.UI;

using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;


namespace alvaTro
{
    /// <summary>
    /// This class inherits List of LineChartGuide. It is used as collection of guides added on line charts.
    /// </summary>
    public class LineChartGuideCollection : List<LineChartGuide>
    {
    }
}
