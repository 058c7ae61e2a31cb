using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The crowd's satisfaction: the mean happiness of every attendee, 1 with no crowd.
/// </summary>
public class EmotionManager : MonoBehaviour
{
	public static float curSatisfactionAmt = 1f;
	public static int currentHappinessItems;

	public List<CharacterEmotion> crowdEmotions = new List<CharacterEmotion>();
	public Slider satisfactionSlider;

	public void RefreshEmotionList()
	{
		crowdEmotions.Clear();
		crowdEmotions.AddRange(FindObjectsOfType<CharacterEmotion>());

		float total = 0f;
		foreach (CharacterEmotion emo in crowdEmotions)
		{
			total += emo.happiness;
		}
		curSatisfactionAmt = crowdEmotions.Count > 0 ? total / crowdEmotions.Count : 1f;
	}

	// Every frame, so resets by other scripts show too.
	void Update()
	{
		satisfactionSlider.value = curSatisfactionAmt;
	}
}
