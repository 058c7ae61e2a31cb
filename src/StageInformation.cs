/*
 * Runs one stage's band schedule, lights, crowd and wear. UpdateBandPlaying is called from outside
 * and maps the current hour to a schedule slot. It then either starts that slot's band through
 * SetBandToPlay or stops play through StopBandPlay. While a band plays, Update drains
 * mStageHealth; at zero the stage is marked broken, play stops and an alert is raised. A broken
 * stage skips scheduled bands until RepairStage restores it. NPC motors registered through
 * AddMotorToList are sent to AreasToGoTo when a band starts and released when it stops.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using PopulationEngine;

public class StageInformation : MonoBehaviour
{
    public GameObject[] mFireworks;
    public GameObject bandObject;
    public GameObject[] lightObjects;
    public Transform AreasToGoTo;

    /// <summary>
    /// True only while a band plays here (set in SetBandToPlay, cleared in StopBandPlay or on
    /// breakdown); it gates the health drain in Update.
    /// </summary>
    bool stageBreakingDown;
    bool stageNeedsRepaired = false;
    public GameObject stageRepairMarker;
    public Transform repairMainManPosition;

    /// <summary>
    /// 1.0 is full health. It drains by 0.01 per second of scaled game time while a band plays, so
    /// a full stage breaks after 100 seconds of play.
    /// </summary>
    public float mStageHealth = 1.0f;
    /// <summary>
    /// Blocks both the health drain and new band starts; only RepairStage clears it.
    /// </summary>
    bool stageBroken = false;

	// Which times make a band play
	public int[] eventBandNumber = new int[12];
	// This schedule may need changed over time, this is just a GUESS where the bands will play
	public string[] eventTimeStrings = new string[12];

    public string stageName;

	// Music source for the stage
	[Header("Music")]
	public AudioSource audSrc;
	/// <summary>
	/// Any inspector value is replaced in Start by the lookup on the object tagged "Manager".
	/// </summary>
	public FestivalManager festMan;

	bool startedBand = false;

    /// <summary>
    /// Filled through AddMotorToList; nothing in this class removes entries.
    /// </summary>
    public List<NPCMotor> curNPCmotors = new List<NPCMotor>();

    // Use this for initialization
    void Start ()
    {
        // Needs an object tagged "Manager" carrying a FestivalManager, or this lookup fails.
        festMan = GameObject.FindGameObjectWithTag("Manager").GetComponent<FestivalManager>();
        for (int i = 0; i < lightObjects.Length; i++)
        {
            // Lights start off and not following until a band plays.
            lightObjects[i].GetComponent<Light>().enabled = false;
            lightObjects[i].GetComponent<LeadLight>().following = false;
        }
    }

    public void AddMotorToList(NPCMotor mot)
    {
        curNPCmotors.Add(mot);
    }
	
	public void SetBandToPlay(int bandNumber)
    {
		startedBand = true;


		for (int i = 0; i < lightObjects.Length; i++)
        {
            lightObjects[i].GetComponent<Light>().enabled = true;
            lightObjects[i].GetComponent<LeadLight>().following = true;
        }
       
        // AlertNPCsToGoThere!!!
        for (int i = 0; i < curNPCmotors.Count; i++)
        {
            // Motors already flagged atEvent are not alerted again.
            if (curNPCmotors[i].atEvent == false)
            {
                curNPCmotors[i].AlertNPCToStage(AreasToGoTo);
            }
		}

        //activate band on the stage
        bandObject.SetActive(true);
        stageBreakingDown = true; 

		// The slot's value indexes festMan.musicSounds. Values above 10 play no clip, though
		// lights, crowd and band still start; for example, a slot holding 11 gives a silent show.
		if(eventBandNumber[bandNumber] <= 10)
		{
			audSrc.PlayOneShot(festMan.musicSounds[eventBandNumber[bandNumber]]);
		}
	}

    // called when time changes from 
    public void StopBandPlay()
    {
        for (int i = 0; i < lightObjects.Length; i++)
        {
            lightObjects[i].GetComponent<Light>().enabled = false;
            lightObjects[i].GetComponent<LeadLight>().following = false;
        }

        // allow crowd to move about freely again
        for (int i = 0; i < curNPCmotors.Count; i++)
        {
            // Only motors flagged atEvent are released, and their NPCWaypoint random wandering is
            // reset.
            if (curNPCmotors[i].atEvent == true)
            {
                curNPCmotors[i].atEvent = false;
                curNPCmotors[i].GetComponent<NPCWaypoint>().ResetRandom();
            }
        }

		if(audSrc.isPlaying)
		{
			audSrc.Stop();
		}

		bandObject.SetActive(false);
        stageBreakingDown = false;
		startedBand = false;
    }

    public void RepairStage()
    {
        // Repair goes ahead only when at least one maintenance NPC exists; otherwise nothing
        // changes and the repair marker stays shown.
        if (NPCManager.currentMaintNPC.Count > 0)
        {
            stageRepairMarker.SetActive(false);
            // Health and the broken flag are restored as soon as a worker is sent.
            mStageHealth = 1.0f;
            stageBroken = false;
            RandomEvents.RemoveAlert();
            NPCManager.SendMaintainenanceWorker(this);
        }
    }

    void Update()
    {
        // Drains only while a band plays on a stage that is not already broken.
        if (stageBreakingDown && !stageBroken)
        {
			mStageHealth -= Time.deltaTime * 0.01f;
            if (mStageHealth <= 0.0f)
            {
                // NOTE if the event is in progress and the band is playing then send out maintenance
                stageRepairMarker.SetActive(true);
                stageBreakingDown = false;
                // Clamped so health never shows below zero after the last frame's subtraction.
                mStageHealth = 0.0f;

                // The award is given only while AwardManager.gaveFirstStageBreakdown is still
                // false.
                if (AwardManager.gaveFirstStageBreakdown == false)
                {
                    AwardManager.GiveAward("FirstStageBreakdown");
                }

                RandomEvents.ShowStageAlert(this);
				// StopBandPlay also switches off lights, releases the crowd and stops audio;
				// stageBroken is set after it so the next hours skip SetBandToPlay.
				StopBandPlay();
                stageBroken = true;
            }
        }
    }

    // This is called from the timeline!
    public void UpdateBandPlaying() {

		// Hour h from 12 to 23 uses slot h − 12; for example, 15 uses slot 3. An empty schedule
		// string stops play. A non-empty one starts the band only if the stage isn't broken, and
		// does nothing at all if it is.
		if(DayNightCycle.currentHourActual == 12)
		{
            // Time is 12:00
			if(eventTimeStrings[0] != string.Empty)
			{
                if (stageBroken == false)
                {
                    SetBandToPlay(0);
                }
            }
			else
				StopBandPlay();

		}
		else if(DayNightCycle.currentHourActual == 13)
		{
            // Time is 1:00

			if(eventTimeStrings[1] != string.Empty)
			{
                if (stageBroken == false)
                {
                    SetBandToPlay(1);
                }
            }
			else
				StopBandPlay();

		}
		else if(DayNightCycle.currentHourActual == 14)
		{
            // Time is 2:00

			if(eventTimeStrings[2] != string.Empty)
			{
                if (stageBroken == false)
                {
                    SetBandToPlay(2);
                }
            }
			else
				StopBandPlay();

		}
		else if(DayNightCycle.currentHourActual == 15)
		{
            // Time is 3:00

			if(eventTimeStrings[3] != string.Empty)
			{
                if (stageBroken == false)
                {
                    SetBandToPlay(3);
                }
            }
			else
				StopBandPlay();
		}
		else if(DayNightCycle.currentHourActual == 16)
		{
            // Time is 4:00

			if(eventTimeStrings[4] != string.Empty)
			{
                if (stageBroken == false)
                {
                    SetBandToPlay(4);
                }
            }
			else
				StopBandPlay();
		}
		else if(DayNightCycle.currentHourActual == 17)
		{
            // Time is 5:00

			if(eventTimeStrings[5] != string.Empty)
			{
                if (stageBroken == false)
                {
                    SetBandToPlay(5);
                }
            }
			else
				StopBandPlay();
		}
		else if(DayNightCycle.currentHourActual == 18)
		{
            // Time is 6:00
			if(eventTimeStrings[6] != string.Empty)
			{
                if (stageBroken == false)
                {
                    SetBandToPlay(6);
                }
            }
			else
				StopBandPlay();
		}
		else if(DayNightCycle.currentHourActual == 19)
		{
            // Time is 7:00
			if(eventTimeStrings[7] != string.Empty)
			{
                if (stageBroken == false)
                {
                    SetBandToPlay(7);
                }
            }
			else
				StopBandPlay();
		}
		else if(DayNightCycle.currentHourActual == 20)
		{
            // Time is 8:00

			if(eventTimeStrings[8] != string.Empty)
			{
                if (stageBroken == false)
                {
                    SetBandToPlay(8);
                }
            }
			else
				StopBandPlay();
		}
		else if(DayNightCycle.currentHourActual == 21)
		{
            // Time is 9:00
			if(eventTimeStrings[9] != string.Empty)
			{
                if (stageBroken == false)
                {
                    SetBandToPlay(9);
                }
            }
			else
				StopBandPlay();
		}
		else if(DayNightCycle.currentHourActual == 22)
		{
            // Time is 10:00
			if(eventTimeStrings[10] != string.Empty)
			{
                if (stageBroken == false)
                {
                    SetBandToPlay(10);
                }
            }
			else
				StopBandPlay();
		}
		else if(DayNightCycle.currentHourActual == 23)
		{
            // Time is 11:00
			if(eventTimeStrings[11] != string.Empty)
			{
                if (stageBroken == false)
                {
                    SetBandToPlay(11);
                }
            }
			else
				StopBandPlay();
		}
		else if(DayNightCycle.currentHourActual >= 0 && DayNightCycle.currentHourActual < 12)
		{
			// Hours 0 to 11 always stop play; any hour outside 0 to 23 changes nothing.
			StopBandPlay();
		}
		
	}
}
