/// <summary>
/// Enumerates six SDK_ identifiers valued 0 through 5, with SDK_NONE at 0.
/// </summary>
public enum MUSDK_TYPE
{
	SDK_NONE = 0,
	SDK_OLD = 1,
	SDK_185 = 2,
	SDK_EJ = 3,
	SDK_HUYUG = 4,
	SDK_HUYUG_IOS = 5
}
