/// <summary>
/// A swipe zone whose statics are kept apart from the others'.
/// </summary>
public class DragNose : SwipeZone<DragNose>
{
}
