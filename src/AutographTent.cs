using UnityEngine;

public class AutographTent : MonoBehaviour
{
    public string title = "Autograph Tent";
    public float productivity = 0.5f;
    public int MoneyMade;
    public int autographPrice = 10;

    // An attendee's visit pays the autograph price to the tent and the player.
    public void Visit()
    {
        MoneyMade += autographPrice;
        PlayerManager.UpdateMoneyAmount(autographPrice);
    }
}
