/*
 * Checks that cash is shown, spent on a build and earned by a click, and that an unlocked misc
 * item survives a restart and can be placed.
 */
using UnityEngine;
using Xunit;

public class MoneyTests : GameTest
{
	string Misc() => Run("press OpenConstructWindow", "press UpdateTabSelected1", "look");

	[Fact]
	public void CashIsShownSpentAndEarnedAndAnUnlockIsSavedAndUsable()
	{
		Town();
		Assert.Contains("mMoneyText: $ 50000", Run("look"));
		// The hot dog stand costs 1000, and clicking 380 -130 then adds 100.
		Assert.Contains("mMoneyText: $ 49000", Run("press OpenConstructWindow", "press SetVendor1", "press DoneSettingVendor", "look"));
		Assert.Contains("mMoneyText: $ 49100", Run("click 380 -130", "look"));
		string ui = Misc();
		Assert.Contains("SetVendor24 (disabled)", ui);
		Assert.Contains("lockedIcons_Misc20", ui);
		PlayerManager.UnlockItem("Misc", 20);
		// Restart keeps the data folder, so the 49100 cash and the unlock come back from it.
		Restart();
		Town();
		ui = Misc();
		Assert.Contains("mMoneyText: $ 49100", ui);
		Assert.DoesNotContain("SetVendor24 (disabled)", ui);
		Assert.DoesNotContain("lockedIcons_Misc20", ui);
		Assert.Contains("Prop_Coaster(Clone) 300 0 -210", Run("press SetVendor24", "find Prop_Coaster"));
	}
}
