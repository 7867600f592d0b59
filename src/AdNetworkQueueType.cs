/// <summary>
/// Queue ordering modes numbered from one; zero has no name.
/// </summary>
public enum AdNetworkQueueType
{
	RoundRobin = 1,
	Priority = 2
}
