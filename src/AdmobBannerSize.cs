/// <summary>
/// Sizes of AdMob banner ads, numbered 1 to 5.
/// </summary>
public enum AdmobBannerSize{
	Banner=1,
	MediumRectangle=2,
	IABBanner = 3,
	Leaderboard=4,
	SmartBanner=5
}
