/*
 * Line chart guide that adds nothing to ChartGuideBase and inherits all of its behavior.
 */
namespace alvaTro
{
	public class LineChartGuide : alvaTro.ChartGuideBase {
	}
}
