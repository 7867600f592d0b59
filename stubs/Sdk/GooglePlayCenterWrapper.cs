// Plain stand-in for the game-services sign-in wrapper: the player is never signed in; each
// request is printed and recorded.
using System.Collections.Generic;
using UnityEngine;

public static class GooglePlayCenterWrapper
{
	public static readonly List<string> requests = new List<string>();

	public static void showAcievements() { Record("achievements"); }
	public static void showLeaderboard(string id) { Record("leaderboard " + id); }

	static void Record(string what) { Debug.Log("Game services (not signed in): " + what); requests.Add(what); }
}
