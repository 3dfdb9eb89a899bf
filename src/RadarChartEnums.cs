/*
 * Enumerations for the radar chart's stacking mode, bullet shape, grid style, grow effect and
 * values position. Only the bullet enum has a NotSet member.
 */
namespace alvaTro
{
    /// <summary>
    /// RadarChartTypes
    /// </summary>
    public enum RadarChartTypes
    {
        Line = 0, Stacked = 1, FullyStacked = 2
    }

    /// <summary>
    /// RadarChartBulletTypes
    /// </summary>
    public enum RadarChartBulletTypes
    {
        /// <summary>
        /// NotSet is zero, so a bullet field that is never assigned holds no shape.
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
    /// RadarGridTypes
    /// </summary>
    public enum RadarGridTypes
    {
        /// <summary>
        /// Lines is zero, so an unassigned grid type draws lines.
        /// </summary>
        Lines = 0, Circles = 1
    }

    /// <summary>
    /// RadarGrowEffects
    /// </summary>
    public enum RadarGrowEffects
    {
        /// <summary>
        /// This enum has no NotSet member, so Elastic is the value an unassigned field holds.
        /// </summary>
        Elastic = 0,
        Regular = 1,
        Strong = 2
    }

    /// <summary>
    /// RadarValuesPosition
    /// </summary>
    public enum RadarValuesPositions
    {
        /// <summary>
        /// Left is zero and therefore the default position.
        /// </summary>
        Left = 0, Right = 1
    }
}
