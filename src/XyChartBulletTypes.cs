/*
 * Enumerations for XY chart bullet shapes, bullet grow effects and the data type of values
 * (number, date or duration).
 */
namespace alvaTro
{
    /// <summary>
    /// XyChartBulletTypes
    /// </summary>
    public enum XyChartBulletTypes 
    {
        NotSet = 0,
        Square = 1,
        Round = 2,
        SquareOutlined = 3,
        RoundOutlined = 4,
        Custom = 5,
        /// <summary>
        /// Inserting Bubble at 6 moves the outline members to 7 and 8. The same names are 6 and 7
        /// in the column, line and radar bullet enums, so the integer values cannot be swapped
        /// between these enums.
        /// </summary>
        Bubble = 6,
        SquareOutline = 7,
        RoundOutline = 8,
        X = 9,
        Romb = 10,
        TriangleUp = 11,
        TriangleDown = 12
    }

    /// <summary>
    /// XyChartBulletGrowEffects
    /// </summary>
    public enum XyChartBulletGrowEffects
    {
        Elastic = 0,
        Regular = 1,
        Strong = 2
    }

    /// <summary>
    /// XyChartValueDataTypes
    /// </summary>
    public enum XyChartValueDataTypes
    { 
        /// <summary>
        /// Number is zero, so an unassigned value type means plain numbers.
        /// </summary>
        Number = 0,
        Date = 1,
        Duration = 2
    }
}
