/// <summary>
/// A swipe zone holding a separate static drag, speed and direction.
/// </summary>
public class DragTail : SwipeZone<DragTail>
{
}
