/// <summary>
/// Banner network identifiers; the only member is explicitly 28.
/// </summary>
public enum AdNetworkTypeBanner
{
	ADMOBBANNER = 28
}
