/*
 * Forwards a repair request to the linked StageInformation's RepairStage.
 */
using UnityEngine;

public class StageRepair : MonoBehaviour
{
    public StageInformation stageInfo;

    public void RepairStage()
    {
        stageInfo.RepairStage();
    }
}
