using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The staff in the scene: maintenance workers and police.
/// </summary>
public class NPCManager : MonoBehaviour
{
	public static List<NPCWander> currentMaintNPC = new List<NPCWander>();
	public static List<NPCWander> currentPoliceNPC = new List<NPCWander>();

	void Start()
	{
		// Statics outlive a scene, so start afresh.
		currentMaintNPC.Clear();
		currentPoliceNPC.Clear();
		foreach (NPCWander npc in FindObjectsOfType<NPCWander>())
		{
			if (npc.isPolice)
				currentPoliceNPC.Add(npc);
			else
				currentMaintNPC.Add(npc);
		}
	}

	public static void SendMaintainenanceWorker(StageInformation stage)
	{
		currentMaintNPC[0].DoMaintainenceToStage(stage.repairMainManPosition);
	}
}
