/*
 * Opens and closes a door by rotating it between two Euler angles as the paper plane comes near or
 * moves away, and shows or hides a linked room's objects. Start shows the room only if the
 * player's position lies inside the room's box collider bounds. StartGame must then supply the
 * plane, reset the door to closed, and lock it if its room number is higher than the one given.
 * Update runs only after StartGame and while unlocked; it either advances the current animation or
 * checks distance to pick a new target.
 */
using UnityEngine;


public class Door : MonoBehaviour 
{
    public enum States
    {
        Opened, Closed
    }

    public States state = States.Closed;

    public float fAnimTime = 1.0f;
    /// <summary>
    /// Opening at 60 and closing at 80 leaves a gap, so the door does not flip back and forth when
    /// the plane hovers near one distance.
    /// </summary>
    public float fActivateDistance = 60.0f;
    public float fDeactivateDistance = 80.0f;
    public int iRoom;
    public Vector3 rotOpened, rotClosed;

    PaperFly paperFly = null;
    States stateTarget = States.Closed;
    float fAnimRemTime = 0;
    bool bLocked = false;
    public RoomObjects roomObjects = null;

    void Start()
    {
        if (roomObjects != null)
        {
            Player pl = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

            Bounds roomBound = new Bounds(roomObjects.transform.position + roomObjects.GetComponent<BoxCollider>().center, roomObjects.GetComponent<BoxCollider>().size);
            Bounds playerBound = new Bounds(pl.transform.position, new Vector3(0.1F,0.1F,0.1F));
            

            roomObjects.gameObject.SetActive(roomBound.Intersects(playerBound));
        }
    }

    public void StartGame(PaperFly paperFlySelected, int iRoomUs)
    {
        paperFly = paperFlySelected;

        transform.localEulerAngles = rotClosed;
        // A door whose room number is greater than iRoomUs stays closed and still. For example,
        // iRoom 3 with iRoomUs 2 locks the door.
        bLocked = (iRoom > iRoomUs);

        if (bLocked && roomObjects != null)
        {
            roomObjects.gameObject.SetActive(false);
        }

        state = States.Closed;
        stateTarget = States.Closed;
    }

	void Update () 
    {
        if (paperFly == null)
        {
            return;
        }

        if (bLocked)
        {
            return;
        }

        if (state != stateTarget)
        {
            fAnimRemTime -= Time.deltaTime;
            if (fAnimRemTime <= 0.0f)
            {
                fAnimRemTime = 0.0f;
                transform.localEulerAngles = (stateTarget == States.Closed) ? rotClosed : rotOpened;
                state = stateTarget;
            }
            else
            {
                // Interpolates from the opposite pose to the target pose. With fAnimTime 1 and
                // 0.25 s left, the factor is 0.75.
                transform.localEulerAngles = Vector3.Lerp((stateTarget == States.Closed) ? rotOpened : rotClosed, (stateTarget == States.Closed) ? rotClosed : rotOpened, (fAnimTime - fAnimRemTime) / fAnimTime);
            }
        }
        else
        {
            float dist = Vector3.Distance(paperFly.gameObject.transform.position, transform.position);

            if (state == States.Closed)
            {
                if (dist <= fActivateDistance)
                {
                    stateTarget = States.Opened;
                    if (state == States.Closed)
                        fAnimRemTime = fAnimTime;
                    if (roomObjects != null)
                    {
                        roomObjects.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                if (dist >= fDeactivateDistance)
                {
                    stateTarget = States.Closed;
                    // Room objects stay active while roomObjects reports that the user is inside,
                    // even though the door closes.
                    if (roomObjects != null && !roomObjects.bUserIn)
                    {
                        roomObjects.gameObject.SetActive(false);
                    }
                    if (state == States.Opened)
                        fAnimRemTime = fAnimTime;
                }
            }
        }
	}
}
