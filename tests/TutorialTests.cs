/*
 * Plays the tutorial in Town from its start to its final stage with one command script. It then
 * checks that the tutorial turns itself off and saves didTutorial to festival.xml in the test's
 * data folder. It also checks that no button is left disabled and that the acts it hired stay
 * hired.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TutorialTests : GameTest
{
	[Fact]
	public void TutorialPlaysToItsEndThenSavesAndUnlocksEverything()
	{
		SceneManager.LoadSceneNow("Town");
		GameTutorial tut = Find<GameTutorial>("Tutorial");
		// After 5.5 s with seed 1 the tutorial is at stage 1 and construction is still disabled.
		Run("seed 1", "wait 5.5");
		Assert.Equal(1, tut.currentTutorialStage);
		Assert.Contains("OpenConstructWindow (disabled)", Run("look"));
		// The script hires acts 0 and 11, then buys, places and rotates stage 0 and books their
		// tiles. It places misc items, visits the marketing and ticket tabs and edits two vendors'
		// prices before placing one more item, which brings the tutorial to stage 33.
		Run("press buttons0", "press SelectATalent0", "press HireATalent", "press UpdateTabSelected1", "press SelectATalent11", "press HireATalent", "press buttons4",
			"press OpenConstructWindow", "press UpdateTabSelected2", "press BuyAStage0", "mouse 340 -160 down", "mouse 340 -200 down", "mouse 340 -200 up", "press RotateStage", "press DoneSettingStage",
			"press UpdateTabSelected1", "press buttons9", "press UpdateTabSelected2", "press SpawnNewTile0", "drop stage1Images3", "drop stage1Images0", "press SpawnNewTile0", "drop stage1Images1",
			"press SpawnNewTile11", "drop stage1Images5", "press buttons10", "press OpenConstructWindow", "press UpdateTabSelected1", "press SetVendor18",
			"mouse 690 -170 down", "mouse 690 -130 down", "mouse 690 -130 up", "press DoneSettingVendor", "press buttons9", "press UpdateTabSelected0",
			"slide socialSlider 1", "slide teleSlider 1", "slide streetSlider 1", "press UpdateAdvMultiplier", "press UpdateTabSelected1", "press buttons9", "press UpdateTabSelected3", "press buttons10",
			"press OpenConstructWindow", "press SetVendor1", "press DoneSettingVendor", "click 300 -210", "press OpenEditPrices", "press CompleteEditing",
			"press OpenConstructWindow", "press SetVendor25", "mouse 300 -210 down", "mouse 320 -210 down", "mouse 320 -210 up", "press DoneSettingVendor", "click 320 -210", "press OpenEditPrices", "press CompleteEditing",
			"press OpenConstructWindow", "press UpdateTabSelected1", "press SetVendor12", "mouse 300 -210 down", "mouse 280 -210 down", "mouse 280 -210 up", "press DoneSettingVendor");
		Assert.Equal(33, tut.currentTutorialStage);
		// One more misc item, dragged to 260 -210, moves the stage from 33 to 35, the last one.
		Run("press OpenConstructWindow", "press UpdateTabSelected1", "press SetVendor16", "mouse 300 -210 down", "mouse 260 -210 down", "mouse 260 -210 up", "press DoneSettingVendor");
		Assert.Equal(35, tut.currentTutorialStage);
		Assert.False(FestivalManager.isInGameTutorial);
		Assert.True(SaveManager.didTutorial);
		Assert.Contains("<didTutorial>true</didTutorial>", File.ReadAllText(Path.Combine(dataPath, "festival.xml")));
		// No button is left disabled once the tutorial is over.
		Assert.DoesNotContain("(disabled)", Run("look"));
		// The acts hired in the tutorial stay hired.
		Assert.Contains("SelectATalent0 (disabled)", Run("press buttons0", "look"));
		Assert.Contains("SelectATalent11 (disabled)", Run("press UpdateTabSelected1", "look"));
		// Ten seconds later the Tutorial object is gone.
		Run("wait 10");
		Assert.Null(GameObject.Find("Tutorial"));
	}
}
