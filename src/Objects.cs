/*
 * Lets touches drag Stage-tagged objects across the ground. A touch that begins on such an object
 * selects it, moving touches reposition it, and an ended or cancelled touch clears the selection.
 * Each active touch is handled in turn, so any touch that ends drops the current selection.
 */
using UnityEngine;
using UnityEngine.AI;

public class Objects : MonoBehaviour {

    public Camera mCamera;

    [SerializeField]
    private bool onStage;

    public LayerMask mMask;

    [SerializeField]
    private GameObject mSelectedObj;

    private Transform selection;

    private Vector3 grabOffset;

    private void Update()
    {
        foreach(Touch t in Input.touches)
        {
            Ray mRay = mCamera.ScreenPointToRay(t.position);
            switch (t.phase)
            {
                case TouchPhase.Began:
                    RaycastHit hit;
                    // Only a Stage-tagged collider is selected and records the grab offset.
                    if (Physics.Raycast(mRay, out hit, Mathf.Infinity))
                    {
                        if(hit.collider.CompareTag("Stage"))
                        {
                            onStage = true;
                            mSelectedObj = hit.collider.gameObject;
                            // The offset from the touched point to the object's pivot stops the
                            // object from jumping under the finger.
                            grabOffset = hit.transform.position - hit.point;
                        }
                    }
                    break;
                case TouchPhase.Moved:
                    RaycastHit mHit;
                    // Moves use only hits on layers in mMask. The new position keeps the grab
                    // offset and is held at height 0.
                    if(mSelectedObj != null && Physics.Raycast(mRay,out mHit, Mathf.Infinity, mMask))
                    {
                        Vector3 parsedPos = mHit.point + grabOffset;
                        parsedPos.y= 0;
                        mSelectedObj.transform.position = parsedPos;
                    }
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    mSelectedObj = null;
                    break;

            }
        }
    }
}
