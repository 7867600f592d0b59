/// <summary>
/// Native ad network identifier; its one member is explicitly 27.
/// </summary>
public enum NativeAds
{
	ADMOBNATIVEAD = 27
}
