/*
 * Enumerations that pick a column chart's orientation, how the columns of several graphs are
 * arranged, and whether a graph is drawn as columns or as a line.
 */
namespace alvaTro
{
    /// <summary>
    /// ColumnChartTypes
    /// </summary>
    public enum ColumnChartTypes
    {
        Column = 0, Bar = 1
    }

    /// <summary>
    /// ColumnChartColumnTypes
    /// </summary>
    public enum ColumnChartColumnTypes
    {
        /// <summary>
        /// Explicit numbers keep each member's integer value fixed even if members are reordered.
        /// </summary>
        Clustered = 0,
        Stacked = 1,
        FullyStacked = 2,
        Column3D = 3
    }

    /// <summary>
    /// ColumnChartGraphTypes
    /// </summary>
    public enum ColumnChartGraphTypes
    {
        Column = 0, Line = 1
    }
}
