/// <summary>
/// Five banner size choices numbered 1 to 5; zero is unnamed.
/// </summary>
public enum AdmobBannerSize
{
	Banner = 1,
	MediumRectangle = 2,
	IABBanner = 3,
	Leaderboard = 4,
	SmartBanner = 5
}
