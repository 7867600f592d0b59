/// <summary>
/// Set by the scene changes when a loading screen is on its way.
/// </summary>
public class Exit {

	public static bool stopAtLoading;
}
