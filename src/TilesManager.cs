/*
 * Each frame casts a ray from the mouse through mainCam against layMask, and skips the frame while
 * the pointer is over UI. When the ray hits a TileProperty that is not yet selected, the previous
 * tile is deselected and reset unless onTile, and the new tile becomes the selected one. If an
 * object is being moved and dragging is set, the object snaps onto that tile and the tile turns
 * green; with nothing to move, the tile only gets the selected look. EditObjectPlacement starts
 * moving objToEdit, and while editingVendor is true the vendor popup follows it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class TilesManager : MonoBehaviour
{
    public FestivalManager festMan;

    public BE.MobileRTSCam cameraScript;
    public LayerMask layMask;
    
    public Camera mainCam;
    [SerializeField] private TileProperty curTileProp;
    public GameObject objectToMove;
    public PlacingObject objToMoveScript;

    Vector3 propOffSet;

    [SerializeField]private bool dragging;

    public bool editingVendor;

    Transform objTransform;
    public GameObject objToEdit;
    public GameObject editMoveBtn;
    public Transform vendPopup;


    public void SetPropOffSet()
    {
        
        // Keeps only the object's current height, so a snap takes x and z from the tile and y from
        // here; objectToMove must be set before this is called.
        propOffSet = new Vector3(0, objectToMove.transform.position.y, 0);
    }

    private void Update()
    {
        

        Ray ray = mainCam.ScreenPointToRay(Input.mousePosition);

        if (EventSystem.current && EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }


        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layMask))
        {

            // The block runs only when the ray enters a different, unselected tile, so resting
            // over one tile does not re-snap every frame.
            if (hit.collider.gameObject.GetComponent<TileProperty>()!=null && hit.collider.gameObject.GetComponent<TileProperty>().selected==false)
            {

                if(curTileProp!=null)
                {
                    if (curTileProp.onTile == false)
                    {
                        curTileProp.TileNormal();
                    }
                   
                    curTileProp.selected = false;
                }

                curTileProp = hit.collider.gameObject.GetComponent<TileProperty>();


                curTileProp.selected = true;

                if(objectToMove != null && dragging)
                {

                    objectToMove.transform.position = hit.collider.transform.position + propOffSet;
                    objToMoveScript.UpdateGroundCheck();

                    if(curTileProp.onTile == false)
                    {
                       
                        curTileProp.TileGreen();
                    }
                }
                else if(objectToMove == null)
                {
                    curTileProp.TiledSelected();
                }
            }

       
            


            // This is set after the snap above, so a snap uses an earlier frame's button state,
            // and only frames whose ray hits layMask change it.
            if (Input.GetMouseButton(0))
            {
                dragging = true;
            }
            else
            {
                dragging = false;
            }

        }

        if (editingVendor == true)
        {
            // objTransform is assigned only in EditObjectPlacement, so editingVendor must not be
            // true before that method runs.
            vendPopup.position = new Vector3(objTransform.position.x -20, 31, objTransform.position.z + 20);


        }


    }


    public void EditObjectPlacement()
    {
        editMoveBtn.SetActive(false);

        objectToMove = objToEdit;
        objTransform = objectToMove.transform;

        editingVendor = true;

        objectToMove.GetComponent<PlacingObject>().ResetCurrentToMove();

        objectToMove.GetComponent<PlacingObject>().tileMan = this;
        objToMoveScript =  objectToMove.GetComponent<PlacingObject>();
        festMan.mObjToRotate = objectToMove.transform;
        cameraScript.targetToFollow = objTransform;
        festMan.SetVendorPlacementOn();
        
    }
}
