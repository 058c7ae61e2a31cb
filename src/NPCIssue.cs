using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// On each attendee: a click on a person with a problem sends the police.
/// </summary>
public class NPCIssue : MonoBehaviour
{
	public void SendHelpToNPC()
	{
		NPCManager.currentPoliceNPC[0].DoPoliceWork(transform.position, GetComponent<NavMeshAgent>());
		tag = "PersonNPC";
	}
}
