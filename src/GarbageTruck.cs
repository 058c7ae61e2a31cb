/*
 * Drives a NavMesh truck to empty a dumpster. TakeOutTrash starts a run; Update walks the agent
 * through entryPositions, then to the dumpster position, calls EmptyWaste, walks exitPositions and
 * finally resets to startTransform. A call made during a run does not start a new one; it only
 * sets beingCalled, which at the end leads SetBeingCalled to clear doingTrashTakeout.
 */
using BE;
using UnityEngine;
using UnityEngine.AI;

public class GarbageTruck : MonoBehaviour
{
    //**GET TARGET TRASH **ROAM SELECTED ROUTE **GET TRASH **RETURN TO START
    public NavMeshAgent agent;
    public Transform[] entryPositions;
    public Transform[] exitPositions;
    int curPt;
    public enum ActionType
    {
        entering,
        exiting
    };

    public ActionType actionTypes;

    DumpsterFill trashTarget;
    bool doingTrashTakeout;
    public void TakeOutTrash(DumpsterFill target, Vector3 targetPositionM)
    {
        if (doingTrashTakeout == false)
        {
            curPt = 0;
            trashTarget = target;
            targetPos = targetPositionM;
            actionTypes = ActionType.entering;
            agent.isStopped = false;
            agent.SetDestination(entryPositions[0].position);
            doingTrashTakeout = true;
        }
        else
        {
            beingCalled = true;
        }
    }
    void Update()
    {
        if (doingTrashTakeout == true)
        {
            // A waypoint counts as reached once remainingDistance is 10 or less, and each frame
            // where that holds advances one step.
            if (agent.remainingDistance <= 10)
            {
                if (actionTypes == ActionType.entering)
                {
                    if (dumpingTrashPosition == false)
                    {
                        // The entry route drives to entryPositions[1] through [5]; when curPt
                        // reaches 6, the destination just set is replaced with targetPos.
                        // entryPositions therefore needs at least 7 entries, and index 6 is never
                        // driven to.
                        curPt++;
                        agent.SetDestination(entryPositions[curPt].position);

                        if (curPt == 6)
                        {
                            agent.SetDestination(targetPos);
                            dumpingTrashPosition = true;
                        }
                    }
                    else
                    {
                        // Arriving at targetPos empties the dumpster and resets the count to 0;
                        // the next frame, still near the dumpster, moves it to 1 and heads for
                        // exitPositions[1], so exitPositions[0] is skipped.
                        trashTarget.EmptyWaste();
                        curPt = 0;
                        actionTypes = ActionType.exiting;
                        dumpingTrashPosition = false;
                    }

                }
                else
                {
                    // Moving on stops at the last exit point; the run only finishes when curPt
                    // reaches 7 there, which takes 8 exit points.
                    if (curPt < exitPositions.Length - 1)
                    {
                        curPt++;
                        agent.SetDestination(exitPositions[curPt].position);
                    }
                    else if (curPt == 7)
                    {
                        agent.isStopped = true;
                        if (beingCalled == true)
                        {
                            SetBeingCalled();
                        }
                        // The truck is teleported to its start pose instead of driving there;
                        // TakeOutTrash clears isStopped for the next run.
                        transform.position = startTransform.position;
                        transform.rotation = startTransform.rotation;
                        doingTrashTakeout = false;
                    }
                }

            }
        }
    }

    bool beingCalled;
    void SetBeingCalled()
    {
        doingTrashTakeout = false;
    }
    Vector3 targetPos;

    public Transform startTransform;
    bool dumpingTrashPosition;
}
