/// <summary>
/// A swipe zone with its own static drag, speed and direction.
/// </summary>
public class DragMaf : SwipeZone<DragMaf>
{
}
