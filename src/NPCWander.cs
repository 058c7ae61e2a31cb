/*
 * Walks a NavMesh agent between random points near the manager's destination list, pausing 5 to 9
 * seconds at each one, and passes its speed to the animator. Maintenance and police orders cancel
 * any pending wait and send the agent to a given spot. Update detects arrival, clears the current
 * order and schedules the next random point. A police NPC that arrives on police work also lets
 * the agent it was sent to help move again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using System.Collections.Generic;

public class NPCWander : MonoBehaviour {

    public Animator avatar;
    public int currentWaypointIndex = -1;

    private NavMeshAgent agent;

    private bool firstWaypoint= true;

    public Vector3 currentDestination;

    public List<Transform> currentRandomPlacesTransforms = new List<Transform>();

    public Transform currentWaypoint;

    private bool didReset;

    private float currentSpeed;

    private Vector3 mSetPos;

    private bool doingRandom = true;

    private bool doingLocation;

    private FestivalManager mManager;

    public bool doingMaintainence;

    public bool doingPolicework;

    public bool isPolice;

    private NavMeshAgent curNPCagentToHelp;

    // Use this for initialization
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        mManager = GameObject.Find("Manager").GetComponent<FestivalManager>();
        currentRandomPlacesTransforms = mManager.randomDestinations;
        SetRandomPlace();
    }

    public void DoMaintainenceToStage(Transform goToPos)
    {
        doingMaintainence = true;
        // Stopping coroutines cancels a pending WaitForNextPlace, which would otherwise overwrite
        // this destination.
        StopAllCoroutines();
        didReset = false;
        agent.SetDestination(goToPos.position);
        mSetPos = goToPos.position;
    }

    public void DoPoliceWork(Vector3 goToPos, NavMeshAgent npcAgent)
    {
        StopAllCoroutines();
        didReset = false;
        doingPolicework = true;
        curNPCagentToHelp = npcAgent;
        // The height is set to 0, the same as for random points.
        Vector3 parsedPos = new Vector3(goToPos.x, 0, goToPos.z);
        agent.SetDestination(parsedPos);
        mSetPos = parsedPos;
    }

    public void SetRandomPlace()
    {
        didReset = false;
        // The list needs at least one destination. The integer Random.Range excludes its upper
        // bound, so every index it returns is valid.
        int mRandom = Random.Range(0, currentRandomPlacesTransforms.Count);
        // Picks a point within 25 units of the chosen destination, then moves it down to height 0.
        mSetPos= Random.insideUnitSphere * 25 + currentRandomPlacesTransforms[mRandom].position;
        mSetPos.y = 0;
        agent.SetDestination(mSetPos);
    }

    void Update()
    {
        currentSpeed = agent.velocity.magnitude;
        if(avatar != null)
            avatar.SetFloat("Speed", currentSpeed);
        float dist = Vector3.Distance(transform.position, mSetPos);
        // The agent has arrived when no path is still being computed, it is within 2 units of the
        // target, and it either has no path left or its squared speed is at most 2.
        if (!agent.pathPending && dist <= 2 && !didReset)
        {
            if (!agent.hasPath || agent.velocity.sqrMagnitude <= 2f)
            {
                // One wait per arrival; SetRandomPlace or a new order clears didReset.
                didReset = true;
                if (!isPolice)
                {
                    if (!doingMaintainence)
                    {
                        StartCoroutine(WaitForNextPlace());
                    }
                    else
                    {
                        doingMaintainence = false;
                        StartCoroutine(WaitForNextPlace());
                    }
                }
                else
                {
                    if (doingPolicework)
                    {
                        doingPolicework = false;
                        curNPCagentToHelp.isStopped = false;
                        StartCoroutine(WaitForNextPlace());
                    }
                    else
                    {
                        StartCoroutine(WaitForNextPlace());
                    }
                }
            }
        }
    }

    private IEnumerator WaitForNextPlace()
    {
        // The integer overload gives whole seconds from 5 to 9, because the upper bound is
        // excluded.
        float timeToWait = Random.Range(5, 10);
        yield return new WaitForSeconds(timeToWait);
        if (doingRandom)
        {
            SetRandomPlace();
        }
    }
}
