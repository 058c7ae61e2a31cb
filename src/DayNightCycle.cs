using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The clock of a festival day: runs from the morning hour to midnight, opens the festival and
/// tells the stages each new hour.
/// </summary>
public class DayNightCycle : MonoBehaviour
{
	public static int currentHourActual;
	static DayNightCycle dayCycle;

	public float secondsPerHour = 10f;
	public int morningHour = 8;
	// The hour BeginFestival ends the wait period.
	public int openingHour = 10;
	public Text timeText;

	List<StageInformation> stages = new List<StageInformation>();
	bool clockRunning;
	float hourTimer;

	void Awake()
	{
		dayCycle = this;
	}

	public static void SetNextFestivalDay()
	{
		currentHourActual = dayCycle.morningHour;
		dayCycle.hourTimer = 0f;
		dayCycle.clockRunning = true;
		dayCycle.ShowTime();
	}

	// Collects the placed stages; each stage destination is a stage root.
	public static void SetStages()
	{
		dayCycle.stages.Clear();
		foreach (Transform stage in FestivalManager.mThisManager.stageDestinations)
		{
			dayCycle.stages.Add(stage.GetComponentInChildren<StageInformation>());
		}
	}

	void Update()
	{
		if (!clockRunning)
			return;

		hourTimer += Time.deltaTime;
		if (hourTimer < secondsPerHour)
			return;

		hourTimer -= secondsPerHour;
		currentHourActual++;
		// Midnight ends the day.
		if (currentHourActual == 24)
		{
			currentHourActual = 0;
			clockRunning = false;
		}
		ShowTime();

		foreach (StageInformation stage in stages)
		{
			stage.UpdateBandPlaying();
		}

		if (currentHourActual == openingHour)
			FestivalManager.BeginFestival();

		if (!clockRunning)
			FestivalManager.AddDayToFestival();
	}

	void ShowTime()
	{
		timeText.text = currentHourActual.ToString("00") + ":00";
	}
}
