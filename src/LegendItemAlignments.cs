/*
 * Left, center or right alignment for a legend item.
 */
namespace alvaTro
{
    /// <summary>
    /// LegendItemAlignments
    /// </summary>
    public enum LegendItemAlignments
    {
        Left = 0, Center = 1, Right = 2
    }
}
