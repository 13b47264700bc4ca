/// <summary>
/// Analytics providers; zero means none, the others use codes 16 and 17.
/// </summary>
public enum Analytics
{
	NoAnalytics = 0,
	Google = 16,
	Flurry = 17
}
