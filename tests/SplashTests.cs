/*
 * Runs the splash scene with the store flag set, then checks the movie printed, the flag reset and
 * the menu reached.
 */
using UnityEngine;
using Xunit;
using static Play;

public class SplashTests
{
	[Fact]
	public void SplashPlaysTheFlaggedMovieClearsTheStoreRequestAndLoadsTheMenu()
	{
		Fresh();
		Load(0);
		PlayerPrefs.SetInt(MyGameConstants.goingToStore, 1);
		Do("wait 0.02");
		Assert.Contains("[Movie] GSS.mp4", Printed);
		// The -1 default tells a flag reset to 0 apart from a deleted key.
		Assert.Equal(0, PlayerPrefs.GetInt(MyGameConstants.goingToStore, -1));
		Assert.Equal(1, Scene);
		Assert.False(Active("store"));
	}
}
