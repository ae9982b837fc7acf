/// <summary>
/// Decals; None and Type0 both mean the plain car, Type1 to Type6 follow the decal buttons.
/// </summary>
public enum DecalID
{
    None = 0,
    Type0 = 0,
    Type1,
    Type2,
    Type3,
    Type4,
    Type5,
    Type6
}
