using UnityEngine;

/// <summary>
/// A puzzle character that sits on a shore or in a vehicle seat, eases toward its target position
/// each frame and responds to tap and drag.
/// </summary>
public class Entity : MonoBehaviour, Blinkable
{
    // Constants
    public bool canOperateVehicle;      // vehicle must have operator onboard to travel
    public bool dontFlipSprite = false;
    public float transferFactor = 1;   // how fast an entity can move from one shore to the other
    public int travelDuration;
    public Vector3 outlineScale = new Vector3(1.1f, 1.1f, 1);
    public Vector3 outlineOffset = Vector3.zero;

    /// <summary>
    /// Y rotation of 180 mirrors the sprite to face left; dontFlipSprite replaces it with zero so
    /// the entity never turns.
    /// </summary>
    Vector3 flippedSpriteV3 = new Vector3(0, 180, 0);
    public Vector3 foreShorePosition;   // where does this entity go when on the foreshore (uses the foreshore's local coordinates)
    public Vector3 farShorePosition;    // where does this entity go when on the farshore (uses the farshore's local coordinates)
    public Vector3 tipOfHead;  // location of head in local coordinates (required for fitting into Vehicle seats)
    public Vector3 tipOfFeet;  // location of feet in local coordinates (required for fitting into Vehicle seats)

    Vector3 v3 = new Vector3(0, 0, 0);              // scratch pad

    Puzzle puzzle;                  // set by Awake()
    UIButton btn;                   // set by Awake()

    Zone initialZone;               // set in Awake(), used in Restart() to restore initial position
    Vector3 targetPos;              // where the entity is trying to go
    Vector3 targetRot = Vector3.zero; // the world rotation the entity is trying to reach, Vector3.zero == facing right
    Vector2 dragOrigin;             // grab point of entity
    Zone zone;                      // the zone that entity is in or moving towards
    int vehicleSeatNumber;          // the seat number entity is sitting in, if it is in a vehicle
    bool isDragging = false;        // true if being dragged by the user
    bool isVehicleDragging = false; // true if being dragged by the user as occupants of the vehicle
    float smoothTime = 0.3f;        // how long entity takes to move from one place to another, in seconds (SmoothDamp() algorithm)
    float origDepthZ;               // the original depth (z-coordinate) of this entity, retained at runtime for as long as the entity exists
    Vector3 velocity = Vector3.zero;// variable used by SmoothDamp()
    Transform tr;                   // used only for faster performance (so it doesn't have to call transform every frame to get gameobject's transform)

    void Awake()
    {
        tr = this.transform; // save this for performance of Update() 60 times per second
        // Expected hierarchy is Puzzle object, then Zone, then this entity; without a Puzzle there
        // the component disables itself and the rest of Awake is skipped.
        if (tr.parent != null && tr.parent.transform.parent != null)
        {
            puzzle = tr.parent.transform.parent.GetComponent<Puzzle>(); // a puzzle is a component of a grandparent gameobject
        }
        if (puzzle == null)
        {
            Debug.LogError("No Puzzle was found in grandparent.  Entity component is disabling itself.");
            enabled = false;
            return;
        }

        if (dontFlipSprite)
        {
            flippedSpriteV3 = Vector3.zero;
        }

        // Shore positions keep their x and y from the inspector but take the depth the entity was
        // placed at, so sorting depth never changes on a move.
        origDepthZ = tr.localPosition.z;

        // Set specified positions depth to match original depth
        foreShorePosition.z = origDepthZ;
        farShorePosition.z = origDepthZ;

        // Button
        btn = GetComponent<UIButton>();
        btn.SetInputDelegate(EntityButtonDelegate);

        // Initial Position (to restore on Restart())
        initialZone = tr.parent.GetComponent<Zone>();
    }

    public void Restart()
    {
        initialZone.AddOccupant(this);
        SetZone(initialZone, true);
        isDragging = false;
        isVehicleDragging = false;
    }

    // Interface Blinkable - highlights the sprite
    public void BlinkOn()
    {
        btn.SetColor(Color.red);
    }

    public void BlinkOff()
    {
        btn.SetColor(Color.white);
    }

    public Zone GetZone()
    {
        return zone;
    }

    // A method that can change the entities' zones.
    public void SetZone(Zone z, bool fastReposition = false)
    {
        zone = z;
        tr.parent = zone.transform;
        // -1 means not seated; only the Vehicle case assigns a real seat number.
        vehicleSeatNumber = -1;
        isDragging = false;

        switch (zone.code)
        {
            case Zone.Code.ForeShore:
                targetPos = foreShorePosition;
                targetRot = Vector3.zero;
                break;

            case Zone.Code.FarShore:
                targetPos = farShorePosition;
                targetRot = flippedSpriteV3;
                break;

            case Zone.Code.Vehicle:
                vehicleSeatNumber = puzzle.vehicle.GetVacantSeatNumber();
                // Subtracts the feet offset so the feet, not the pivot, land on the seat point.
                targetPos = puzzle.vehicle.GetSeatPosition(vehicleSeatNumber) - tipOfFeet;
                targetPos.z += origDepthZ;  // retain original depth
                break;
        }

        if (fastReposition)
        {
            tr.localPosition = targetPos;
            tr.localEulerAngles = targetRot;
        }
    }

    public int GetVehicleSeatNumber()
    {
        return vehicleSeatNumber;
    }

    /// <summary>
    /// Faces the given shore: the foreshore gets the flipped rotation, any other code faces right.
    /// </summary>
    public void LookAtShore(Zone shore)
    {
        switch (shore.code)
        {
            case Zone.Code.ForeShore:
                targetRot = flippedSpriteV3;
                break;
            default:
                targetRot = Vector3.zero;
                break;
        }
    }

    public void LookAtShore(Zone.Code code)
    {
        switch (code)
        {
            case Zone.Code.ForeShore:
                targetRot = flippedSpriteV3;
                break;
            default:
                targetRot = Vector3.zero;
                break;
        }
    }

    // Method that controls behaviors of entities when certain input events happen.
    void EntityButtonDelegate(ref POINTER_INFO ptr)
    {
        // All input is ignored unless the puzzle is running.
        if (puzzle.Mode != Puzzle.PlayMode.Play)
        {
            return;
        }

        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            isDragging = false;
            isVehicleDragging = false;

            // A tap boards the vehicle when the entity is on the shore where the vehicle is
            // docked, and leaves the vehicle when it is seated; on the other shore a tap only
            // selects.
            if (zone == puzzle.vehicle.shore)
            {
                puzzle.SetDidUseTapControls(true);
                puzzle.BoardVehicle(this);
            }
            else if (zone == puzzle.vehicle)
            {
                puzzle.SetDidUseTapControls(true);
                puzzle.LeaveVehicle(this);
            }

            puzzle.SelectEntity(this);              // show outline blinking if green light
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            puzzle.SelectEntity(this);              // show outline blinking if green light
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
        {
            // The first drag event decides the drag type and it stays fixed until release; a drag
            // toward the far side from a seated entity moves the vehicle instead.
            if (!isDragging && !isVehicleDragging)
            {
                // Manage change of state to dragging
                if (zone == puzzle.vehicle && puzzle.vehicle.shore == puzzle.foreshore && ptr.inputDelta.x > 0)
                {
                    isVehicleDragging = true;
                }
                else if (zone == puzzle.vehicle && puzzle.vehicle.shore == puzzle.farshore && ptr.inputDelta.x < 0)
                {
                    isVehicleDragging = true;
                }
                else
                {
                    isDragging = true;
                    v3 = Camera.main.ScreenToWorldPoint(ptr.devicePos);
                    // Stores the offset from touch point to entity so it does not jump to centre
                    // under the finger.
                    dragOrigin.x = tr.position.x - v3.x;
                    dragOrigin.y = tr.position.y - v3.y;
                }
            }

            if (isVehicleDragging)
            {
                puzzle.vehicle.VehicleButtonDelegate(ref ptr);
            }
            else if (isDragging)
            {
                v3 = Camera.main.ScreenToWorldPoint(ptr.devicePos);
                // Horizontal drag is clamped between the two shore x positions; vertical movement
                // is not clamped.
                v3.x = Mathf.Clamp(v3.x + dragOrigin.x, puzzle.foreshore.transform.TransformPoint(foreShorePosition).x, puzzle.farshore.transform.TransformPoint(farShorePosition).x);
                v3.y = v3.y + dragOrigin.y;
                v3.z = tr.position.z;
                tr.position = v3;
            }
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
        {
            // The vehicle must also receive the release, or its own drag would never end.
            if (isVehicleDragging)
            {
                isVehicleDragging = false;
                puzzle.vehicle.VehicleButtonDelegate(ref ptr);
            }

            if (isDragging)
            {
                isDragging = false;

                // Calculate screen point locations of vehicle and shores to determine if object has moved far enough to be considered in a new state
                float vehicleX = Camera.main.WorldToScreenPoint(puzzle.vehicle.transform.position).x;
                float farshoreX = Camera.main.WorldToScreenPoint(puzzle.farshore.transform.TransformPoint(farShorePosition)).x;
                float foreshoreX = Camera.main.WorldToScreenPoint(puzzle.foreshore.transform.TransformPoint(foreShorePosition)).x;

                if (zone == puzzle.vehicle.shore) // entity is dragging while in the same state as vehicle
                {
                    if (puzzle.vehicle.shore.code == Zone.Code.ForeShore)
                    {
                        // Boarding from the foreshore needs a rightward drag of more than half the
                        // screen distance from foreshore spot to vehicle; e.g. spot at 100 and
                        // vehicle at 300 needs more than 100 pixels.
                        if (ptr.devicePos.x - ptr.origPos.x > (vehicleX - foreshoreX) / 2)
                        {
                            puzzle.SetDidUseDragControls(true);
                            puzzle.BoardVehicle(this);
                        }
                    }
                    else if (puzzle.vehicle.shore.code == Zone.Code.FarShore)
                    {
                        if (ptr.devicePos.x - ptr.origPos.x < (vehicleX - farshoreX) / 2)
                        {
                            puzzle.SetDidUseDragControls(true);
                            puzzle.BoardVehicle(this);
                        }
                    }
                }
                else if (zone == puzzle.vehicle) // entity is being dragged while in the vehicle
                {
                    if (puzzle.vehicle.shore.code == Zone.Code.ForeShore)
                    {
                        // Leaving toward the foreshore needs a leftward drag past half the gap;
                        // the threshold is negative because foreshoreX is less than vehicleX.
                        if (ptr.devicePos.x - ptr.origPos.x < (foreshoreX - vehicleX) / 2)
                        {
                            puzzle.SetDidUseDragControls(true);
                            puzzle.LeaveVehicle(this);
                        }
                    }
                    else if (puzzle.vehicle.shore.code == Zone.Code.FarShore)
                    {
                        // An entity that was dragged and released short of the threshold keeps its
                        // zone, and Update eases it back to its target.
                        if (ptr.devicePos.x - ptr.origPos.x > (farshoreX - vehicleX) / 2)
                        {
                            puzzle.SetDidUseDragControls(true);
                            puzzle.LeaveVehicle(this);
                        }
                    }
                }
            }
        }
    }

    void Update()
    {
        // While dragging, the touch position drives the entity and easing is suspended.
        if (!isDragging)
        {
            tr.localPosition = Vector3.SmoothDamp(tr.localPosition, targetPos, ref velocity, smoothTime);

            // Rotation snaps only once the entity is within about 15.8 units of its target, since
            // the squared distance must be under 250, so it turns near arrival rather than
            // mid-move.
            if ((tr.localPosition - targetPos).sqrMagnitude < 250)
            {
                tr.localEulerAngles = targetRot;
            }
        }
    }
}
