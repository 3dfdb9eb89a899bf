namespace alvaTro
{
    /// <summary>
    /// UnitPositions
    /// </summary>
    public enum UnitPositions
    {
        /// <summary>
        /// Left is 0, the value an unassigned field of this type holds.
        /// </summary>
        Left = 0, Right = 1
    }
}
