/// <summary>
/// Banner ad network types; the single member has code 28.
/// </summary>
public enum AdNetworkTypeBanner : int
{
	ADMOBBANNER = 28
}
