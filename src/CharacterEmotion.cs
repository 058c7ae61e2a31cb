using UnityEngine;

/// <summary>
/// An attendee's happiness from 0 to 1.
/// </summary>
public class CharacterEmotion : MonoBehaviour
{
	public float happiness;
	// Added for each happiness item placed.
	public float happinessPerItem = 0.05f;

	// Awake, so a crowd refresh right after spawning already sees it.
	void Awake()
	{
		happiness = Mathf.Clamp01(Random.Range(0.5f, 0.8f) + EmotionManager.currentHappinessItems * happinessPerItem);
	}

	public void SetPersonScriptToGo(PersonInfo info)
	{
		info.happinessText.text = "Happiness: " + Mathf.RoundToInt(happiness * 100) + "%";
		info.gameObject.SetActive(true);
	}
}
