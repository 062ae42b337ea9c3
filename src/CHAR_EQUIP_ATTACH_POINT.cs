/// <summary>
/// Attach-point tags of effects (OutLivedGFXParam.tag): indices into CharacterConst.MOUNT_POINT.
/// </summary>
public static class CHAR_EQUIP_ATTACH_POINT
{
    // MOUNT_POINT[1] "weapon"
    public const int HH_EXTRA = 1;
    // MOUNT_POINT[2] "weapon02"
    public const int HH_EXTRA_2 = 2;
}
