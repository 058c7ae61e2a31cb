/*
 * Checks where the Start scene sends new and returning players.
 */
using BeautifulTransitions._Demo.Transitions.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void NewPlayerGoesToMenuAndPlayLoadsTownAfterTheSwipe()
	{
		SceneManager.LoadSceneNow("Start");
		Assert.Contains("LoadGame", Run("wait 0.1", "look"));
		// At 2.8 s the swipe is running and Town's Manager isn't there yet; by 3.1 s it is.
		Run("press LoadGame", "wait 2.8");
		Assert.True(Object.FindObjectOfType<ScreenCameraController>().swiping);
		Assert.Null(GameObject.Find("Manager"));
		Run("wait 0.3");
		Assert.NotNull(GameObject.Find("Manager"));
	}

	[Fact]
	public void ReturningPlayerGoesStraightToTown()
	{
		// A stored PlayerName makes Start load Town within 0.1 s.
		PlayerPrefs.SetString("PlayerName", "Sam");
		SceneManager.LoadSceneNow("Start");
		Run("wait 0.1");
		Assert.NotNull(GameObject.Find("Manager"));
	}
}
