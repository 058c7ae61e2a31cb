using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class StageInfoPopup : MonoBehaviour {

    //stage popup - intended to repair it
    public GameObject[] mFireworks;

    public float fireWorksTime = 10f;

    private bool doingFireworks;

    public StageInformation stageInfo;

    public PlayerManager playerMan;

    public Slider healthSlider;

    //called by button to repair the stage
    public void SetRepairStage()
    {
        // A repair costs 1500, even if cash goes negative; with no maintenance worker nothing is
        // repaired or charged.
        if (NPCManager.currentMaintNPC.Count > 0)
            playerMan.UpdateMoney(1500, false);
        stageInfo.RepairStage();
    }

    public void SetFireworks()
    {
        // Ignored while a show is running so the timer is not restarted.
        if(!doingFireworks)
        {
            // The coroutine sets doingFireworks before its first yield, so a second press is
            // blocked immediately.
            StartCoroutine(FireWorks());
            for (int i = 0; i < mFireworks.Length; i++)
            {
                mFireworks[i].SetActive(true);
                mFireworks[i].GetComponent<ParticleSystem>().Play();
            }
        }
       
    }

    private void Update()
    {
        // A missing stage leaves the slider at its last value.
        if(stageInfo)
        {
            healthSlider.value = stageInfo.mStageHealth;
        }
    }

    IEnumerator FireWorks()
    {
        doingFireworks = true;
        yield return new WaitForSeconds(fireWorksTime);
        for (int i = 0; i < mFireworks.Length; i++)
        {
            mFireworks[i].GetComponent<ParticleSystem>().Stop();
            mFireworks[i].SetActive(false);
        }
        doingFireworks = false;
    }
}
