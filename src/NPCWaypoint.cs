using System.Collections;
using System.Collections.Generic;
using PopulationEngine;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// An attendee wandering between the placed props and using what stands at each one.
/// </summary>
public class NPCWaypoint : MonoBehaviour
{
	// Must be more than the agent's stoppingDistance.
	public float arriveDistance = 2f;
	public float wasteAmt = 0.1f;

	NPCMotor motor;
	NavMeshAgent agent;
	Transform curPlace;

	void Start()
	{
		motor = GetComponent<NPCMotor>();
		agent = GetComponent<NavMeshAgent>();
		// Each attendee pays the regular ticket at the gate.
		FestivalManager.AddMoneyTicket();
		FestivalManager.mThisManager.AddDestinationsToNPC(motor);
		// One stage's crowd only, so another stage's change of hour does not free it from a show.
		List<Transform> stages = FestivalManager.mThisManager.stageDestinations;
		stages[Random.Range(0, stages.Count)].GetComponentInChildren<StageInformation>().AddMotorToList(motor);
		ResetRandom();
	}

	public void ResetRandom()
	{
		if (motor.currentPlacesTransforms.Count == 0)
			return;
		curPlace = motor.currentPlacesTransforms[Random.Range(0, motor.currentPlacesTransforms.Count)];
		agent.SetDestination(curPlace.position);
	}

	void Update()
	{
		if (curPlace && !motor.atEvent && Vector3.Distance(transform.position, curPlace.position) <= arriveDistance)
		{
			// The place is a prop's destination; the prop is its root.
			UseProp(curPlace.root);
			curPlace = null;
			StartCoroutine(WaitForNextPlace());
		}
	}

	void UseProp(Transform prop)
	{
		VendorProperties vendor = prop.GetComponentInChildren<VendorProperties>();
		if (vendor && vendor.canGotoVendor)
			vendor.SetPurchase(vendor.foodPrice);

		AutographTent tent = prop.GetComponentInChildren<AutographTent>();
		if (tent)
			tent.Visit();

		PortableToilet toilet = prop.GetComponentInChildren<PortableToilet>();
		if (toilet)
			toilet.Use();

		ATM_machine atm = prop.GetComponentInChildren<ATM_machine>();
		if (atm)
			atm.Use();

		DumpsterFill dumpster = prop.GetComponentInChildren<DumpsterFill>();
		if (dumpster)
			dumpster.AddWaste(wasteAmt);
	}

	IEnumerator WaitForNextPlace()
	{
		yield return new WaitForSeconds(Random.Range(3, 6));
		// A show may have called it away meanwhile; StopBandPlay sends it on later.
		if (!motor.atEvent)
			ResetRandom();
	}
}
