using UnityEngine;

public class WeatherManager : MonoBehaviour
{
	public static bool RainOrSnow = false;
	//We want to code this in such a way to prevent bugs. Happen of a lot in UNITY.

	//The issue I see with this is that it is not constant, it could last multiple days. Or end within the hour.
	//This will require high maintenance.

	//Just because we have a weather manage to build it should NOT make it realistic!
	[Header("Weather Effects")]
	public ParticleSystem rainObj;

	//Mud overlay
	[Header("Mud Overlay")]
	public GameObject[] mudOverlayObjects;//This is for mud puddle effects.

	 bool isRaining=false;//If it is raining then it should be more likely to keep it raining.

	[SerializeField]
	float currentTimerCheck = 100f;//Once this reaches I will do a else random check. 

	void Start()
	{
		// The first weather check comes 80 to 150 seconds after start, and each later one is the
		// same distance apart.
		currentTimerCheck = Random.Range(80,150);
		ChangeWeather();
		//Set off random change.
	}

	void Update()
	{
		// Counts scaled game time via deltaTime, so the interval depends on timeScale.
		currentTimerCheck -= Time.deltaTime;//We are going to remove time. This is not accurate if we are paused during the festival.

		//Every X amount of in game minutes check to see if we should modify the current weather.
		if(currentTimerCheck <= 0)
		{
			ChangeWeather();
			currentTimerCheck = Random.Range(80,150);
		}
	}

	/// <summary>
	/// A dry spell starts rain 20% of the time; once raining, rain continues 60% of the time, so
	/// wet weather tends to last.
	/// </summary>
	void ChangeWeather()
	{
		//If it is not raining then we need to randomly check to start
		if( isRaining == false)
		{
			float number = Random.value;//0 to 1
			if(number < .2)//20%
			{
				RainOrSnow = true;
			}
			else
			{
				RainOrSnow = false;
			}

		}
		else
		{
			RainOrSnow = Random.value > .4f;
		}

		// Cancels any mud spreading or drying still pending so show and hide never run together.
		CancelInvoke();

		//Check for one before calling both functions. 
		if(RainOrSnow)
		{
			rainObj.gameObject.SetActive(true);
			isRaining = true;
			Invoke("ShowMud",Random.Range(2f,4.5f));
		}
		else
		{
			rainObj.gameObject.SetActive(false);
			isRaining=false;
			Invoke("HideMud",Random.Range(2f,4.5f));
		}
	}

	/// <summary>
	/// Reveals one random hidden mud patch every 2 to 4.5 seconds until all show; a pick that is
	/// already visible retries on the next frame.
	/// </summary>
	void ShowMud()
	{
		float tempFloat = Random.Range(2f,4.5f);//Get Next change

		//Loop through the object list. If there is not one to change then we need to force a cancel invoke
		bool allShowing = true;//Strongly worded but I want to make the variabel carry over meaning. 
		for(int i = 0; i < mudOverlayObjects.Length; i++)
		{
			if(mudOverlayObjects[i].activeSelf == false)
			{
				allShowing = false;
				break;
			}
		}

		//Show and Invoke
		if(allShowing == false)
		{
			int tempArrayValue = Random.Range(0,mudOverlayObjects.Length);//Get random array.
			if(mudOverlayObjects[tempArrayValue].activeSelf == false)
			{
				mudOverlayObjects[tempArrayValue].SetActive(true);
				Invoke("ShowMud",tempFloat);
			}
			else
			{
				Invoke("ShowMud",0);
			}
		}
		else
		{
			// With every patch showing, the chain stops here; an empty mud array also ends at
			// once.
			CancelInvoke();
		}
	}
	/// <summary>
	/// Mirror of ShowMud: hides one random visible patch at a time until none remain.
	/// </summary>
	void HideMud()
	{
		float tempFloat = Random.Range(2f,4.5f);

		bool allHidden = true;
		for(int i = 0; i < mudOverlayObjects.Length; i++)
		{
			if(mudOverlayObjects[i].activeSelf == true)
			{
				allHidden = false;
				break;
			}
		}

		if(allHidden==false)
		{
			int tempArrayValue = Random.Range(0,mudOverlayObjects.Length);
			if(mudOverlayObjects[tempArrayValue].activeSelf)
			{
				mudOverlayObjects[tempArrayValue].SetActive(false);
				Invoke("HideMud",tempFloat);
			}
			else
			{
				Invoke("HideMud",0);
			}
		}
		else
		{
			CancelInvoke();
		}
	}
}
