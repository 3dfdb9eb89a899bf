/*
 * Enumerations for column chart bullet shapes, data label placement, gradient direction and grow
 * effect. The bullet and label enums start at NotSet = 0, but the other two have no such member.
 */
namespace alvaTro
{
    /// <summary>
    /// ColumnChartBulletTypes
    /// </summary>
    public enum ColumnChartBulletTypes
    {
        /// <summary>
        /// Because NotSet is zero, a field of this type that is never assigned holds NotSet rather
        /// than a shape.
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
    /// ColumnDataLabelPositions
    /// </summary>
    public enum ColumnDataLabelPositions
    {
        NotSet = 0, 
        Inside = 1,
        Outside = 2,
        Above = 3
    }

    /// <summary>
    /// ColumnGradientDirections
    /// </summary>
    public enum ColumnGradientDirections
    {
        Vertical = 0, Horizontal = 1
    }


    /// <summary>
    /// This enum has no NotSet member, so an unassigned field of this type holds Elastic, its zero
    /// value.
    /// </summary>
    public enum ColumnGrowEffects
    {
        Elastic = 0,
        Regular = 1,
        Strong = 2
    }
}
