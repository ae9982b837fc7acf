/// <summary>
/// Tyre styles, in the order of the tyre arrays and the wheel pay buttons.
/// </summary>
public enum TyreID
{
    Type1,
    Type2,
    Type3,
    Type4,
    Type5,
    Type6
}
