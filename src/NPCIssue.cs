using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// On each attendee: a click on a person with a problem sends a police officer who is free.
/// With none free the person stays in trouble and can be clicked again.
/// </summary>
public class NPCIssue : MonoBehaviour
{
	public void SendHelpToNPC()
	{
		NPCWander police = NPCManager.currentPoliceNPC.Find(p => !p.doingPolicework);
		if (police == null)
			return;
		police.DoPoliceWork(transform.position, GetComponent<NavMeshAgent>());
		tag = "PersonNPC";
	}
}
