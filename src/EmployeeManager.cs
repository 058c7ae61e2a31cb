/*
 * Fills the log with the staff counts from NPCManager's static lists each time LoadLog runs; the
 * total is maintenance workers plus police.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The staff log.
/// </summary>
public class EmployeeManager : MonoBehaviour
{
	static EmployeeManager empMan;

	public Text logText;

	void Awake()
	{
		empMan = this;
	}

	public static void LoadLog()
	{
		int maint = NPCManager.currentMaintNPC.Count;
		int police = NPCManager.currentPoliceNPC.Count;
		empMan.logText.text = "Staff on duty: " + (maint + police) + "\nMaintenance workers: " + maint + "\nPolice: " + police;
	}
}
