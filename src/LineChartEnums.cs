/*
 * Enumerations for the line chart's value axis side, stacking mode, bullet shape, data label
 * position and legend value alignment. Only the bullet enum has a NotSet member.
 */
namespace alvaTro
{
    /// <summary>
    /// LineChartAxes
    /// </summary>
    public enum LineChartAxes
    {
        Left = 0, Right = 1
    }

    /// <summary>
    /// LineChartTypes
    /// </summary>
    public enum LineChartTypes
    {
        Line = 0, Stacked = 1, FullyStacked = 2
    }

    /// <summary>
    /// LineChartBulletTypes
    /// </summary>
    public enum LineChartBulletTypes
    {
        /// <summary>
        /// NotSet is the zero value, so an unassigned bullet field means no shape is chosen.
        /// </summary>
        NotSet = 0,
        Square = 1,
        Round = 2,
        SquareOutlined = 3,
        RoundOutlined = 4,
        Custom = 5,
        SquareOutline = 6,
        RoundOutline = 7
    }

    /// <summary>
    /// LineChartDataLabelPositions
    /// </summary>
    public enum LineChartDataLabelPositions
    {
        /// <summary>
        /// Here Above is zero and so the default value, unlike ColumnDataLabelPositions, where
        /// Above is 3 and the default is NotSet.
        /// </summary>
        Above = 0, Below = 1
    }

    /// <summary>
    /// LineChartLegendValueAlignments
    /// </summary>
    public enum LineChartLegendValueAlignments
    {
        Left = 0, Right = 1
    }
}
