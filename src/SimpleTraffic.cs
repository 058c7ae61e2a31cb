using UnityEngine;

/// <summary>
/// Drives a car around the pts loop; once a festival with attendees and a parking lot exists it
/// heads into the lot and parks using the NavMesh.
/// </summary>
public class SimpleTraffic : MonoBehaviour {

	private Vector3 CuW;
	public Transform[] pts; //are points on path
	public float speed = 50f; //of the car
	/// <summary>
	/// Starts at 1 because reaching the end teleports the car to pts[0] and continues from 1.
	/// </summary>
	public int startPt = 1;//index to start at - is in editor so can change
	[SerializeField]
	private int curPt; //test in Update() to move us to next pt

	// Use this for initialization
	private void Awake()
	{
		curPt = startPt;
		rigid = this.GetComponent<Rigidbody>();
	}

	//////////////////////////
	// SLERPING OR SNORTPING

	Quaternion SlerpYAxis (Quaternion fromRotation, float targetY, float maxDelta) {
		// Unused helper that turns only the Y angle toward targetY, keeping X and Z tilt.
		Vector3 euler = fromRotation .eulerAngles;
		float angleY = Mathf.LerpAngle(euler.y, targetY, maxDelta);
		return Quaternion.Euler (euler.x, angleY, euler.z);
	}

	public bool goToPark = false;

	[SerializeField]
	bool parkingClose = false;

	[SerializeField]
	bool goParkNow = false;

	public Transform parkingLotEntrancePosition;
	public Transform parkingLotEntrancePosition2;

	public ParkingManager parkManager;

	public void SetGoToPark()
	{
		goToPark = true;
	}

	// Far until the entrance is known, so a waypoint reached before that does not turn the car in.
	float parkEntranceDist = Mathf.Infinity;

	[SerializeField]
	private Transform target;

	private void Moving ()
	{
		//if at park then have target become the parking lot entrance
		//once finished driving in good ol' parking lot then
		if(pts.Length > 0)
		{
			// While approaching the lot the target is held on the entrance points instead of the
			// loop.
			if(parkingClose == false)
			{
				target = pts [curPt];//The game is finding this point right here/
			}

			CuW = target.position;
			transform .LookAt (new Vector3(CuW.x, transform.position.y, CuW.z));

			//Go to the target
			transform .position = Vector3.MoveTowards (transform.position, new Vector3(target.position.x,  transform .position.y, target.position.z), speed * Time.deltaTime);//Move from wherever we are to where we need to go(target)

			float distancePass = Vector3.Distance (transform.position, CuW);//How close are we?

			if(parkingClose == true)
			{
				// Entrance 1 leads to entrance 2; reaching entrance 2 hands control to
				// MoveNavMesh.
				if(distancePass < 2f && target == parkingLotEntrancePosition)
				{
					//Cause we are in a now loop, we need to define the parameters. This is defining what is going on during the lot arrival.
					target = parkingLotEntrancePosition2;
				}
				else if(distancePass < 2f && target == parkingLotEntrancePosition2)
				{
					//if we get there then stop the error and call the priority.
					//we are not in a loop, we need to move to another position to do that.
					goParkNow = true;
				}
			}

			if( goToPark == true && parkingLotEntrancePosition != null)
			{
				parkEntranceDist = Vector3.Distance(transform.position, parkingLotEntrancePosition.position);
				Vector3 direction = transform.position - parkingLotEntrancePosition.position;
				float angle = Vector3.Angle(transform.forward, direction);


				// Vector3.Angle returns 0 to 180, so angle over 90 means the entrance lies ahead
				// of the car.
				if(Mathf.Abs(angle) > 90 && Mathf.Abs(angle) < 270)
				{
					parkingLocationInFront = true;
				}
				else if(Mathf.Abs(angle) < 90 || Mathf.Abs(angle) > 270)
				{
					parkingLocationInFront = false;
				}

			}
			//Check if we have reached our point and move to the next one.
			if(distancePass < 2.0f)
			{
				//This is where we need to insert the parking lot
				if(goToPark == true)
				{
					//This is where we need to insert the parking lot
					if(parkingClose == false)
					{
						// The car leaves the loop only at a waypoint within 100 units of the
						// entrance; otherwise it keeps looping.
						if(parkEntranceDist <= 100)
						{
							target = parkingLotEntrancePosition;
	                        parkingClose = true;
						}
						else
						{
							curPt ++;
							if(curPt >= pts.Length )
							{
								// Wraps by jumping to the first point lifted 0.1 up, then heading
								// on to point 1.
								this.transform.position = new Vector3(pts[0].position.x, this.transform.position.y, pts[0].position.z) + new Vector3(0, .1f, 0);
								curPt = 1;
							}
						}
					}
				}
				else if(goToPark == false)
				{
					curPt ++;
					if(curPt >= pts.Length )
					{
						this.transform.position = new Vector3(pts[0].position.x, this.transform.position.y, pts[0].position.z) + new Vector3(0, .1f, 0);
						curPt = 1;
					}
				}
			}
		}
	}

    bool foundSpot;

    int GoToInt;
    Transform goToSpot;
    bool isParked = false;
	[Header("NavMesh")]
	public UnityEngine.AI.NavMeshAgent agent;

    public Transform[] parkingLotSpots;
    public Transform[] parkingLotGoToSpots;

    /// <summary>
    /// First call claims a free spot (while none is free the car waits); later calls drive to its
    /// go-to point, then to the spot, and then freeze the car.
    /// </summary>
    void MoveNavMesh()
    {	//If the agent has not been enabled then do so.
        if (!agent.enabled)
        {
            agent.enabled = true;
        }

        //if we have not found a spot then try to find one.
        if (foundSpot == false)
        {
			//For every spot, if there is not a car at the position. Then that is the spot that they have to go to.
			GoToInt = -1;
			for( int i = 0; i < parkLotScript.spotsTaken.Length; i ++ )
			{
				// The loop keeps the last free index.
				if( parkLotScript.spotsTaken[i] == false)
				{
					GoToInt = i;//They will take the last one that is available.
				}
			}
			// With every spot taken the car waits at the entrance and looks again next frame.
			if (GoToInt < 0)
				return;

			parkLotScript.SetSpotTaken(GoToInt);

            goToSpot = parkingLotGoToSpots[GoToInt];
            agent.SetDestination(goToSpot.position);
            target = parkingLotGoToSpots[GoToInt];
            foundSpot = true;

        }
        else
        {
            float distanceToTarget = Vector3.Distance(transform.position, agent.destination);

            if (distanceToTarget < 2.0f && target == parkingLotGoToSpots[GoToInt])
            {
                agent.autoBraking = true;
                agent.stoppingDistance = 0.5f;
                agent.SetDestination(parkingLotSpots[GoToInt].position);
                target = parkingLotSpots[GoToInt];
            }
            else if (distanceToTarget < 2.0f && target == parkingLotSpots[GoToInt])
            {
                    // Parking freezes physics and disables this component, so Update never runs
                    // again for this car.
                    agent.isStopped = true;
                    isParked = true;
                    rigid.isKinematic = true;
                    agent.enabled = false;
                    this.enabled = false;
            }
        }
    }
    public bool parkingLocationInFront;
	Rigidbody rigid;

	ParkingLot parkLotScript;

	// Update is called once per frame
	void Update ()
	{
		// The park order is given once, only after the festival starts with attendees and at least
		// one lot exists.
		if(goToPark == false && FestivalManager.StartedFestival == true && FestivalManager.totalAttendeePopulation > 0  && ParkingManager.amountofparkinglots>=1)
		{
			SetGoToPark();
		}

        if(isParked == false)
        {
			if(goParkNow == false)
	        {
				Moving();
			}
			else
			{
        	   	MoveNavMesh();
	        }

			// Entrances are fetched once, when first needed, and the lot's spot arrays come from
			// the parent of entrance 2.
			if ( goToPark == true && parkingLotEntrancePosition == null && ParkingManager.amountofparkinglots>=1 ) //get the parking lot entrance, it becomes a waypoint first (in Moving)
			{
				parkingLotEntrancePosition2 = parkManager.entrancePoint2;


				parkLotScript = parkingLotEntrancePosition2.GetComponentInParent<ParkingLot>();
				parkingLotSpots = parkLotScript.spots;
				parkingLotGoToSpots = parkLotScript.goToSpots;

				parkingLotEntrancePosition = parkManager.entrancePoint;
			}
        }
    }
}
