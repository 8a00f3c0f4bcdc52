/*
 * Option sets used by the plot classes: linear or logarithmic axis scaling, axis direction, and
 * the line and point type choices.
 */
namespace P1_Plot
{
    public enum PlotAxisMode
    {
        LIN,
        LOG
    }
    public enum PlotAxisDirections
    {
        Horizontal,
        Vertical
    }
    public enum LineTypes
    {
        None,
        Solid,
        Dot,
        Dash,
        LeftLimit,
        RightLimit,
        TopLimit,
        BottomLimit,
        BarGraph,
        StairCase
    }

    public enum PointTypes
    {
        None,
        Rect,
        Rombus,
        TriangleUp,
        TriangleDown,
        Circle
    }
}
