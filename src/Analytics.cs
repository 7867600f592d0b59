/// <summary>
/// Analytics provider choice where zero, the default, means none.
/// </summary>
public enum Analytics
{
	NoAnalytics = 0,
	Google = 16,
	Flurry = 17
}
