/*
 * Left, center or right alignment for a label.
 */
namespace alvaTro
{
    /// <summary>
    /// LabelAlignments
    /// </summary>
    public enum LabelAlignments
    {
        Left = 0, Center = 1, Right = 2
    }
}
