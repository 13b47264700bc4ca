/// <summary>
/// Analytics services that can be chosen, numbered from 1 to 3.
/// </summary>
public enum CAAnalytics{
	FireBaseAnalytics=1,
	GoogleAnalytics=2,
	FlurryAnalytics=3

}
