/*
 * Checks the Town fade image, the settings and misc popups, and that the management tabs reset
 * when the panel is reopened.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UITests : GameTest
{
	[Fact]
	public void SettingsToggleMiscPopupTabsAndFadingImage()
	{
		Town();
		Image fade = Find<Image>("m_Image");
		Assert.True(fade.enabled);
		// The fade image is off after one second.
		Run("wait 1");
		Assert.False(fade.enabled);

		Run("press SettingsMenu");
		Assert.NotNull(GameObject.Find("SettingsObject"));
		Run("press SettingsMenu");
		Assert.Null(GameObject.Find("SettingsObject"));

		// A second MiscMenu press leaves the popup open; only CloseMisc shuts it.
		Run("press MiscMenu", "press MiscMenu");
		Assert.NotNull(GameObject.Find("miscPopup"));
		Run("press CloseMisc");
		Assert.Null(GameObject.Find("miscPopup"));

		Run("press buttons9", "press UpdateTabSelected3");
		Assert.Contains("tabItems3", Run("look"));
		Assert.DoesNotContain("tabItems0", Run("look"));
		// Pressing buttons10 and then buttons9 brings back tab 0 instead of tab 3.
		Run("press buttons10", "press buttons9");
		Assert.Contains("tabItems0", Run("look"));
	}
}
