/// <summary>
/// Analytics backend choice numbered one to three; zero is unnamed.
/// </summary>
public enum CAAnalytics
{
	FireBaseAnalytics = 1,
	GoogleAnalytics = 2,
	FlurryAnalytics = 3
}
