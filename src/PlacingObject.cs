/*
 * Checks and commits the placement of an object being moved over a tile grid. UpdateGroundCheck
 * casts a ray 50 units down from each local vertex onto tiles in mMask. It colours each hit tile
 * red if it is already used and green if it is free, and sets onGround only when every vertex hits
 * a free tile. Parking lots and camp grounds also need every parking vertex to hit parkingMask.
 * Update copies that result onto the two finish buttons every frame. DisableScriptAndResetMat
 * commits a valid placement through ResetAndFinish, which claims the tiles, saves and disables the
 * component, while ResetCurrentToMove frees the tiles again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlacingObject : MonoBehaviour
{
    /// <summary>
    /// Ray origins in local space. tileProps and rayCastOn use the same index i, so both arrays
    /// must be at least this long.
    /// </summary>
    [SerializeField]
    private Vector3[] vertexPositions;
    /// <summary>
    /// Local ray origins checked against parkingMask. rayCastOnParking must be at least this long.
    /// </summary>
    [SerializeField]
    private Vector3[] vertexPositionParking;

    [SerializeField]
    private bool[] rayCastOn;

    [SerializeField]
    private bool[] rayCastOnParking;

    /// <summary>
    /// Tiles found under the vertices by the last ground check. An entry is set to null when a
    /// later ray in that check misses or when the highlight is reset.
    /// </summary>
    [SerializeField]
    private TileProperty[] tileProps;

    public LayerMask mMask;
    public LayerMask parkingMask;

    /// <summary>
    /// Optional. When set, a committed placement registers it with FestivalManager.
    /// </summary>
    public Transform destinationPlace;

    public bool isStage;

    public string stageName = string.Empty;

    public TilesManager tileMan;

    public bool isParkingLot;

    public bool inParkingZone;

    public ParkingLotEntrance parkEntranceCheck;

    public Material parkingLotMatFinished;

    public MeshRenderer[] rendererObjects;

    public bool isCampGround;

    public BoxCollider boxColSelector;

    [SerializeField]
    private Button finishBtn;

    [SerializeField]
    private Button finishBtnVendor;

    public bool debugPurpose;

    public bool happinessIncreaser;

    public VendorProperties[] vendPropsToAdd;

    public bool addDestination;

    public Transform randomAddDestination;

    public GameObject stageArrowDirection;

    private void Start()
    {
        // Both buttons come from the FestivalManager on the object tagged Manager, so that object
        // must exist when this component starts.
        finishBtnVendor = GameObject.FindWithTag("Manager").GetComponent<FestivalManager>().finishBtnVendor;
        finishBtn = GameObject.FindWithTag("Manager").GetComponent<FestivalManager>().finishBtn;
    }

    /// <summary>
    /// Commits the placement only if the last ground check allowed it. Otherwise it returns and
    /// changes nothing.
    /// </summary>
    public void DisableScriptAndResetMat()
    {
        if (isParkingLot)
        {
            if (onGround && onParkGround)
            {
                // The first parking lot also needs its entrance near a road, but later lots skip
                // that check. A negative lot count matches neither branch, so nothing is placed.
                if(ParkingManager.amountofparkinglots==0 && parkEntranceCheck.nearRoad)
                {
                    if (destinationPlace)
                    {
                        // A stage registers the root of its destination's parent hierarchy. Other
                        // objects register the destination transform itself.
                        if (isStage)
                            FestivalManager.AddObjectsToStageDestinations(destinationPlace.parent.root);
                        else
                            FestivalManager.AddObjectsToDestinations(destinationPlace);
                    }
                    // The object is placed even when no destination is set.
                    ResetAndFinish();
                }
                else if (ParkingManager.amountofparkinglots > 0)
                {
                    if (destinationPlace)
                    {
                        if (isStage)
                            FestivalManager.AddObjectsToStageDestinations(destinationPlace.parent.root);
                        else
                            FestivalManager.AddObjectsToDestinations(destinationPlace);

                    }
                    ResetAndFinish();
                }
            }
        }
        else if (isCampGround)
        {
            // Camp grounds are placed without registering any destination.
            if (onGround && onParkGround)
            {
                ResetAndFinish();
            }
        }
        else if (!isParkingLot && !isCampGround)
        {
            if (onGround)
            {
                if (destinationPlace)
                {
                    if (isStage)
                        FestivalManager.AddObjectsToStageDestinations(destinationPlace.parent.root);
                    else
                        FestivalManager.AddObjectsToDestinations(destinationPlace);
                }
                ResetAndFinish();
            }
        }
    }

    public bool isVendor;

    public int objectNumber;

    /// <summary>
    /// Must run after every move so that onGround, onParkGround, the shared placement flags and the
    /// tile colours match the current position.
    /// </summary>
    public void UpdateGroundCheck()
    {
        // Clears the highlights from the previous position before recording the tiles under the
        // new one.
        ResetCurTileProps();
        if (isParkingLot)
        {
            for (int i = 0; i < vertexPositions.Length; i++)
            {
                RaycastHit hit;
                // Each ray starts at a vertex in world space and runs 50 units along the object's
                // down axis.
                if (Physics.Raycast(transform.TransformPoint(vertexPositions[i]), -transform.up, out hit, 50, mMask))
                {
                    // Assumes every collider in mMask has a TileProperty.
                    tileProps[i] = hit.collider.GetComponent<TileProperty>();
                    tileProps[i].onTile = true;
                    if (tileProps[i].tileUsed == true)
                    {
                        rayCastOn[i] = false;
                        Debug.DrawRay(transform.TransformPoint(vertexPositions[i]), -transform.up * 50, Color.red);
                        tileProps[i].TiledRed();
                    }
                    else
                    {
                        rayCastOn[i] = true;
                        Debug.DrawRay(transform.TransformPoint(vertexPositions[i]), -transform.up * 50, Color.green);
                        tileProps[i].TileGreen();
                    }
                }
                else
                {
                    // One miss clears every tile recorded so far in this pass, so earlier green
                    // highlights disappear. Later vertices are still checked.
                    ResetCurTileProps();
                    rayCastOn[i] = false;
                    Debug.DrawRay(transform.TransformPoint(vertexPositions[i]), -transform.up * 50, Color.red);
                }
            }
            // Parking vertices only record a hit or a miss. No tile is coloured for them.
            for (int i = 0; i < vertexPositionParking.Length; i++)
            {
                RaycastHit hit;
                if (Physics.Raycast(transform.TransformPoint(vertexPositionParking[i]), -transform.up, out hit, 50, parkingMask))
                {
                    rayCastOnParking[i] = true;
                }
                else
                {
                    rayCastOnParking[i] = false;
                }
            }
            // For example, if one of four vertices is over a used tile, its rayCastOn entry is
            // false, so onGround and canPlaceObject both become false.
            onParkGround = CheckParkGround();
            onGround = CheckGround();
            FestivalManager.canPlaceObject = onGround;
            FestivalManager.canPlaceParkingObject = onParkGround;
        } else if (isCampGround)
        {
            // Camp grounds run the same tile and parking checks as parking lots.
            for (int i = 0; i < vertexPositions.Length; i++)
            {
                RaycastHit hit;
                if (Physics.Raycast(transform.TransformPoint(vertexPositions[i]), -transform.up, out hit, 50, mMask))
                {
                    tileProps[i] = hit.collider.GetComponent<TileProperty>();
                    tileProps[i].onTile = true;
                    if (tileProps[i].tileUsed == true)
                    {
                        rayCastOn[i] = false;
                        Debug.DrawRay(transform.TransformPoint(vertexPositions[i]), -transform.up * 50, Color.red);
                        tileProps[i].TiledRed();
                    }
                    else
                    {
                        rayCastOn[i] = true;
                        Debug.DrawRay(transform.TransformPoint(vertexPositions[i]), -transform.up * 50, Color.green);
                        tileProps[i].TileGreen();
                    }
                }
                else
                {
                    ResetCurTileProps();
                    rayCastOn[i] = false;
                    Debug.DrawRay(transform.TransformPoint(vertexPositions[i]), -transform.up * 50, Color.red);
                }
            }
            for (int i = 0; i < vertexPositionParking.Length; i++)
            {
                RaycastHit hit;
                if (Physics.Raycast(transform.TransformPoint(vertexPositionParking[i]), -transform.up, out hit, 50, parkingMask))
                {
                    rayCastOnParking[i] = true;
                }
                else
                {
                    rayCastOnParking[i] = false;
                }
            }
            onParkGround = CheckParkGround();
            onGround = CheckGround();
            FestivalManager.canPlaceObject = onGround;
            FestivalManager.canPlaceParkingObject = onParkGround;
        }
        else
        {
            for (int i = 0; i < vertexPositions.Length; i++)
            {
                RaycastHit hit;
                if (Physics.Raycast(transform.TransformPoint(vertexPositions[i]), -transform.up, out hit, 50, mMask))
                {
                    tileProps[i] = hit.collider.GetComponent<TileProperty>();
                    tileProps[i].onTile = true;
                    if (tileProps[i].tileUsed == true)
                    {
                        rayCastOn[i] = false;
                        Debug.DrawRay(transform.TransformPoint(vertexPositions[i]), -transform.up * 50, Color.red);
                        tileProps[i].TiledRed();
                    }
                    else
                    {
                        rayCastOn[i] = true;
                        Debug.DrawRay(transform.TransformPoint(vertexPositions[i]), -transform.up * 50, Color.green);
                        tileProps[i].TileGreen();
                    }
                }
                else
                {
                    ResetCurTileProps();
                    rayCastOn[i] = false;
                    Debug.DrawRay(transform.TransformPoint(vertexPositions[i]), -transform.up * 50, Color.red);
                }
            }
            // Other objects never change onParkGround or canPlaceParkingObject, so both keep their
            // last values.
            onGround = CheckGround();
            FestivalManager.canPlaceObject = onGround;
        }
    }

    /// <summary>
    /// Index into tileProps of the tile that stores this object's data for saving.
    /// </summary>
    public int middleProp;

    public bool[] isActive;

    public bool isActiveVendor;

    public int vendorNumber;

    public BoxCollider[] boxColSelectors;

    public bool objectOn;

    /// <summary>
    /// Relies on every tileProps entry having been filled by the last ground check.
    /// </summary>
    public void ResetAndFinish()
    {
        if (vendPropsToAdd.Length > 0)
        {
            for (int i = 0; i < vendPropsToAdd.Length; i++)
            {
                // Adds each listed vendor to FestivalManager's vendor list.
                FestivalManager.AddVendorToList(vendPropsToAdd[i]);
            }
        }
        // Counts one more happiness item for each committed object that has this flag.
        if (happinessIncreaser)
        {
            EmotionManager.currentHappinessItems++;
        }
        if (boxColSelector != null)
        {
            boxColSelector.enabled = true;
        }
        if(boxColSelectors.Length>0)
        {
            foreach (BoxCollider tempBox in boxColSelectors)
            {
                tempBox.enabled = true;
            }
        }
        // A stage turns its own BoxCollider back on once it is placed.
        if (isStage)
        {
            GetComponent<BoxCollider>().enabled = true;
        }
        // Every covered tile becomes used. Only the middle tile stores the object number, rotation
        // and position and applies them through SetValues.
        for (int i = 0; i < tileProps.Length; i++)
        {
            tileProps[i].tileUsed = true;
            if (i == middleProp)
            {
                tileProps[i].tileUsed = true;
                tileProps[i].objectOn = objectNumber;
                tileProps[i].objectRotation = transform.rotation;
                tileProps[i].objectPosition = transform.position;
                tileProps[i].SetValues();
            }
        }
        SaveManager.SaveDataToDisk();
        if (addDestination)
        {
            // Registers randomAddDestination with FestivalManager as an extra random destination.
            FestivalManager.AddRandomDestination(randomAddDestination);
        }
        if (stageArrowDirection)
        {
            stageArrowDirection.SetActive(false);
        }
        // Clears the highlights and the tile references. The tileUsed values set above stay in
        // place.
        ResetCurTileProps();
        // Layer 0 is Unity's Default layer, so this takes the object off whatever layer it used
        // while being placed.
        gameObject.layer = 0;
        // Clears the tile manager's references to this object.
        tileMan.objectToMove = null;
        tileMan.objToMoveScript = null;
        // Only parking lots and camp grounds switch to the finished material.
        if (isParkingLot || isCampGround)
        {
            foreach (MeshRenderer rend in rendererObjects)
            {
                rend.material = parkingLotMatFinished;
            }
        }
        // Disabling the component stops Update, so this object no longer controls the finish
        // buttons.
        enabled = false;
    }

    /// <summary>
    /// Finds the tiles under the current position, then frees each one. A freed tile is marked
    /// unused, holds no object (-1), and takes this transform's rotation and position.
    /// </summary>
    public void ResetCurrentToMove()
    {
        UpdateGroundCheck();
        for (int i = 0; i < tileProps.Length; i++)
        {
            tileProps[i].tileUsed = false;
            tileProps[i].objectOn = -1;
            tileProps[i].objectRotation = transform.rotation;
            tileProps[i].objectPosition = transform.position;
            tileProps[i].SetValues();
        }
    }

    /// <summary>
    /// Returns each recorded tile to its normal look and drops the reference to it. Null entries
    /// are skipped.
    /// </summary>
    private void ResetCurTileProps()
    {
        for(int i = 0; i < tileProps.Length; i++)
        {
            if (tileProps[i] != null)
            {
                tileProps[i].onTile = false;
                tileProps[i].TileNormal();
                tileProps[i] = null;
            }
        }
    }

    /// <summary>
    /// Both start true, so Update enables the finish buttons until the first ground check runs.
    /// </summary>
    [SerializeField]
    bool onGround = true;
    [SerializeField]
    bool onParkGround = true;

    /// <summary>
    /// True only when every vertex hit a free tile. An empty array counts as true.
    /// </summary>
    private bool CheckGround()
    {
        for (int i = 0; i < rayCastOn.Length; i++)
        {
            if (rayCastOn[i] == false)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Uses the same rule for parking vertices: every one must have hit parkingMask, and an empty
    /// array counts as true.
    /// </summary>
    private bool CheckParkGround()
    {
        for (int i = 0; i < rayCastOnParking.Length; i++)
        {
            if (rayCastOnParking[i] == false)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Keeps both finish buttons in step with the last ground check. Each write is guarded so that
    /// it happens only when the state changes.
    /// </summary>
    private void Update()
    {
        if (isParkingLot)
        {
            if (onGround && onParkGround)
            {
                if (finishBtn.interactable == false)
                {
                    finishBtn.interactable = true;
                }
                if(finishBtnVendor.interactable==false)
                {
                    finishBtnVendor.interactable = true;
                }
            }
            else
            {
                if (finishBtn.interactable == true)
                {
                    finishBtn.interactable = false;
                }
                if (finishBtnVendor.interactable == true)
                {
                    finishBtnVendor.interactable = false;
                }
            }
        }
        else
        {
            if (isCampGround)
            {
                if (onGround && onParkGround)
                {
                    if (finishBtn.interactable == false)
                    {
                        finishBtn.interactable = true;
                    }
                    if(finishBtnVendor.interactable==false)
                    {
                        finishBtnVendor.interactable = true;
                    }
                }
                else
                {
                    if (finishBtn.interactable == true)
                    {
                        finishBtn.interactable = false;
                    }
                    if(finishBtnVendor.interactable==true)
                    {
                        finishBtnVendor.interactable = false;
                    }
                }
            }
            else
            {
                // Objects that are neither parking lots nor camp grounds need only onGround.
                if (onGround)
                {
                    if (finishBtn.interactable == false)
                    {
                        finishBtn.interactable = true;
                    }
                    if (finishBtnVendor.interactable == false)
                    {
                        finishBtnVendor.interactable = true;
                    }
                }
                else
                {
                    if (finishBtn.interactable == true)
                    {
                        finishBtn.interactable = false;
                    }
                    if (finishBtnVendor.interactable == true)
                    {
                        finishBtnVendor.interactable = false;
                    }
                }
            }
        }
    }
}
