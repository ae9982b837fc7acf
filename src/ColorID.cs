/// <summary>
/// Paint colours, in the order of carTextures and the colour pay buttons.
/// </summary>
public enum ColorID
{
    Yellow,
    Red,
    Green,
    SeaGreen,
    Pink,
    Blue
}
