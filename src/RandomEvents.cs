using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// While the festival runs, an attendee now and then gets a problem; also the broken stage alert.
/// </summary>
public class RandomEvents : MonoBehaviour
{
	static RandomEvents randEvents;

	public float eventInterval = 30f;
	public GameObject alertPopup;
	public Text alertText;

	void Awake()
	{
		randEvents = this;
	}

	public static void StartRandomEventCalling()
	{
		randEvents.StartCoroutine("RandomEventTimer");
	}

	public static void EndRandomEvents()
	{
		randEvents.StopCoroutine("RandomEventTimer");
	}

	IEnumerator RandomEventTimer()
	{
		while (true)
		{
			yield return new WaitForSeconds(eventInterval);
			GameObject[] people = GameObject.FindGameObjectsWithTag("PersonNPC");
			if (people.Length > 0)
			{
				// The person stands still until the police come.
				GameObject person = people[Random.Range(0, people.Length)];
				person.GetComponent<NavMeshAgent>().isStopped = true;
				person.tag = "NPCProblem";
			}
		}
	}

	// The day's crowd goes home.
	public static void RemoveAllNPCs()
	{
		foreach (NPCWaypoint person in FindObjectsOfType<NPCWaypoint>())
		{
			Destroy(person.gameObject);
		}
		// The stages forget the gone crowd.
		foreach (Transform stage in FestivalManager.mThisManager.stageDestinations)
		{
			stage.GetComponentInChildren<StageInformation>().curNPCmotors.Clear();
		}
	}

	public static void ShowStageAlert(StageInformation stage)
	{
		randEvents.alertText.text = stage.stageName + " needs repair!";
		randEvents.alertPopup.SetActive(true);
	}

	public static void RemoveAlert()
	{
		randEvents.alertPopup.SetActive(false);
	}
}
