/// <summary>
/// The side of the taxi a collision detector watches.
/// </summary>
public enum CollisionDetectorType
{
    Front,
    Rear
}
