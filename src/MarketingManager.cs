/*
 * Turns three advertising sliders into dollar budgets, each slider step worth 1000, and shows each
 * budget next to its slider. Start sets default slider values and the shared multiplier, and the
 * Change methods refresh one budget whenever its slider moves. UpdateAdvMultiplier commits the
 * budgets. During the in-game tutorial it instead waits until all three budgets are exactly 1000
 * and then advances the tutorial once. Outside the tutorial, the total must fit within the
 * player's cash, or a warning appears and the listed buttons are disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarketingManager : MonoBehaviour {

    [Header("Social Media")]
    public Slider socialSlider;
    public Text socialTextAmt;
    [Header("Infomercials")]
    public Slider teleSlider;
    public Text teleTextAmt;
    [Header("Street Team")]
    public Slider streetSlider;
    public Text streetTextAmt;

    private float socialVal;
    private float teleVal;
    private float streetVal;

    private bool movedSocial;
    private bool movedTele;
    private bool movedStreet;

    private bool updatedTutorial;

    /// <summary>
    /// Total budget in thousands, read by other classes. The defaults 5, 6 and 2 give 5000 + 6000 +
    /// 2000 = 13000, so the multiplier is 13.
    /// </summary>
    public static float Global_AdvertisementMultiplier = 0;

    public GameObject tooMuchAdvCost;

    public Button[] buttonsToDisable;

    public GameObject youArentAt1000;

    void Start()
    {
        socialSlider.value = 5;
        teleSlider.value = 6;
        streetSlider.value = 2;
        socialVal = socialSlider.value * 1000;
        teleVal = teleSlider.value * 1000;
        streetVal = streetSlider.value * 1000;
        Global_AdvertisementMultiplier = ((socialVal + teleVal + streetVal) / 1000);
        ChangeSocial();
        ChangeInfomercial();
        ChangeStreet();
        // Setting the defaults is not the player moving a slider.
        movedSocial = movedTele = movedStreet = false;
    }

    /// <summary>
    /// Runs each time the slider changes. During the tutorial it also records that the player has
    /// touched this slider.
    /// </summary>
    public void ChangeSocial()
    {
        socialVal = socialSlider.value * 1000;
        socialTextAmt.text = "$ " + socialVal.ToString();
        if (FestivalManager.isInGameTutorial)
        {
            movedSocial = true;
        }
    }

    public void ChangeInfomercial()
    {
        teleVal = teleSlider.value * 1000;
        teleTextAmt.text = "$ " + teleVal.ToString();
        if (FestivalManager.isInGameTutorial)
        {
            movedTele = true;
        }
    }

    public void ChangeStreet()
    {
        streetVal = streetSlider.value * 1000;
        streetTextAmt.text = "$ " + streetVal.ToString();
        if (FestivalManager.isInGameTutorial)
        {
            movedStreet = true;
        }
    }

    public void UpdateAdvMultiplier()
    {
        // updatedTutorial lets the tutorial advance only once. Every call made during the tutorial
        // returns here without checking cash.
        if (FestivalManager.isInGameTutorial && !updatedTutorial)
        {
            if ((socialVal != 1000) || (teleVal != 1000) || (streetVal != 1000))
            {
                // The hint appears only after the player has touched all three sliders.
                if (movedStreet && movedSocial && movedTele)
                {
                    youArentAt1000.SetActive(true);
                }
            }
            else
            {
                if ((socialVal == 1000) && (teleVal == 1000) && (streetVal == 1000))
                {
                    GameObject.Find("Tutorial").GetComponent<GameTutorial>().SelectNextStage();
                    updatedTutorial = true;
                }
            }
            return;
        }
        // For example, a 13000 total against 12000 cash fails. The warning appears, the buttons
        // are disabled and the previous multiplier is kept.
        if ((socialVal + teleVal + streetVal) <= PlayerManager.mCurrentCash)
        {
            foreach(Button tempButton in buttonsToDisable)
            {
                tempButton.interactable = true;
            }
            Global_AdvertisementMultiplier = ((socialVal + teleVal + streetVal) / 1000);
        }
        else
        {
            tooMuchAdvCost.SetActive(true);
            foreach(Button tempButton in buttonsToDisable)
            {
                tempButton.interactable = false;
            }
            return;
        }
    }

}
