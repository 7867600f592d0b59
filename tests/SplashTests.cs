/*
 * Runs the splash scene in a fresh world and checks when it moves on to MainMenu and which sound
 * preferences it leaves on first and later launches.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SplashTests
{
	static void BuildSplash()
	{
		World.Persistent();
		World.Obj("SplashManager").With<SplashManager>();
	}

	[Fact]
	public void FirstLaunchTurnsSoundOnAndMovesToMainMenuKeepingSoundAndFade()
	{
		World.Reset();
		Engine.LoadFirstScene("Splash");
		BuildSplash();
		// At 3.4 s the splash is still showing and by 3.6 s MainMenu has loaded, so the switch
		// falls between the two.
		Engine.Run(3.4f);
		Assert.Equal("Splash", SceneManager.GetActiveScene().name);
		Engine.Run(0.2f);

		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Assert.True(MyUtils.GetBool(MyConstants.KEY_SOUND));
		Assert.True(MyUtils.GetBool(MyConstants.SFX_KEY_SOUND));
		Assert.NotNull(SoundController._SC);
		Assert.NotNull(Fade._Fade);
		Assert.NotNull(AdsController._ads);
		Assert.Null(Object.FindObjectOfType<SplashManager>());
	}

	[Fact]
	public void LaterLaunchKeepsMusicOff()
	{
		World.Reset();
		// With this flag already true and sound stored off, the splash must leave KEY_SOUND off.
		MyUtils.SetBool(MyConstants.KEY_IS_APP_LAUNCHED_FIRST_TIME, true);
		MyUtils.SetBool(MyConstants.KEY_SOUND, false);
		Engine.LoadFirstScene("Splash");
		BuildSplash();
		Engine.Run(4f);

		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(MyUtils.GetBool(MyConstants.KEY_SOUND));
	}
}
