/*
 * Enumerations naming a chart data format, a pie gradient style and a pie animation effect.
 */
namespace alvaTro
{
    /// <summary>
    /// ChartDataTypes
    /// </summary>
    public enum ChartDataTypes
    {
        XML = 0, CSV = 1
    }

    public enum PieGradientTypes
    {
        None = 0, Linear = 1, Radial = 2
    }

    public enum PieAnimationEffects
    { 
        Bounce=0, 
        Regular=1, 
        Strong=2
    }
}
