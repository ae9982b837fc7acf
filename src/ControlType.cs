/// <summary>
/// How the taxi is steered. The on-screen wheel is one mode, named TouchBase in the settings,
/// Button where the wheel is shown and Steering where it is read.
/// </summary>
public enum ControlType
{
    None,
    Accelerometer,
    TouchBase,
    Button = TouchBase,
    Steering = TouchBase
}
