/*
 * Holds ColumnChartGuide items as a plain List, adding only an empty constructor.
 */
using System.Collections.Generic;

namespace alvaTro
{
    public class ColumnChartGuideCollection : List<ColumnChartGuide>
    {
        public ColumnChartGuideCollection()
        {
        }
    }
}
