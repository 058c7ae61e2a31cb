using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A hired act's tile: dropped on a time slot it books the act there, elsewhere it goes back.
/// </summary>
public class ItemDragHandler : MonoBehaviour, IEndDragHandler
{
    string itemName;
    int itemNum;
    Transform spawnPoint;
    TimelineCoordinator timeCoord;

    public void SetupTile(string newName, Transform spawnPos, TimelineCoordinator coord, int num)
    {
        itemName = newName;
        spawnPoint = spawnPos;
        timeCoord = coord;
        itemNum = num;
        // The tile sits in its spawn area, which its zero offsets fill.
        transform.SetParent(spawnPos);
        GetComponentInChildren<Text>().text = newName;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (timeCoord.currentSelectedTimeSlot)
        {
            timeCoord.UpdateSelectedTimeSlot(itemName, itemNum);

            if (FestivalManager.isInGameTutorial)
            {
                GameObject.Find("Tutorial").GetComponent<GameTutorial>().SelectNextStage();
            }
            // The slot now shows the act.
            Destroy(gameObject);
        }
        else
        {
            transform.position = spawnPoint.position;
        }
    }
}
