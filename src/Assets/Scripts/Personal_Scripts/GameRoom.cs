/*
 * Builds the room for the grid cell that RoomStats holds in currX and currY. Start fetches that
 * cell's Room data and has it fill wallDirs. It then computes four side offsets from roomSize,
 * places a wall on each side, with a door where the side is open, and instantiates the layout.
 * isCompleted is the flag every DoorScript polls to open itself. In boss rooms the doors call
 * createPortal and destroyPortal. The order in Start matters: wallDirs and sideOffsets must be
 * filled before createWalls reads them.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class GameRoom : MonoBehaviour
{
    public GameObject roomCopy;
    public Room roomScript;
    public GameObject layout;
    public GameObject baseLayout;
    public List<GameObject> closeWalls;
    public List<GameObject> openWalls;
    public List<GameObject> doors;
    List<int> wallDirs;
    public List<Vector2> sideOffsets = new List<Vector2>();
    public float roomSize;
    GameObject newRoom;
    public GameObject portal;
    public GameObject portalInstance;
    /// <summary>
    /// Set here only when the room was already completed on load; DoorScript reads it every frame.
    /// </summary>
    public bool isCompleted = false;

    // Start is called before the first frame update
    void Start()
    {
        roomScript = RoomStats.roomStats.getRoom(RoomStats.roomStats.currX, RoomStats.roomStats.currY);
        portal = RoomStats.roomStats.portal; 
        roomScript.createWalls();
        roomSize = RoomStats.roomStats.roomSize;
        wallDirs = roomScript.wallDirs;
        // Wall positions: with roomSize 10 each side lies 10 * 5 * 0.09 = 4.5 units from the
        // centre.
        sideOffsets.Add(new Vector2(0, roomSize * 5 * .09f));
        sideOffsets.Add(new Vector2(roomSize * 5 * .09f, 0));
        sideOffsets.Add(new Vector2(0, -roomSize * 5 * .09f ));
        sideOffsets.Add(new Vector2(-roomSize * 5 * .09f, 0));
        createWalls();
        loadLayout();
        PlayerStats.playerStats.checkIfCleared();
    }
    

    public void createPortal()
    {
        // Several doors may call this in the same frame, and the null check keeps it to one
        // portal.
        if (portalInstance == null)
        {
            portalInstance = Instantiate(portal, Vector2.zero, Quaternion.identity);
        }
    }

    public void destroyPortal()
    {
        if(portalInstance != null)
        {
            Destroy(portalInstance);
        }
    }
    public void loadLayout()
    {
        // Branch 0 uses the shared baseLayout, and any other branch uses the layout stored on its
        // Room.
        if (roomScript.branch != 0)
        {
            layout = Instantiate(roomScript.roomLayout, this.transform.position, Quaternion.identity);
        }
        else if (roomScript.branch == 0)
        {
            layout = Instantiate(baseLayout, this.transform.position, Quaternion.identity);
        }
        // On revisiting a cleared room, its enemies are removed and isCompleted is set, so the
        // doors open on their first Update.
        if (roomScript.completion == Room.comp.COMPLETED)
        {
            Destroy(GetChildByTag.FindGameObjectInChildWithTag(layout, "Enemies In Layout"));
            isCompleted = true;
            // The coroutine waits until the end of the current frame before it stops enemy sounds.
            StartCoroutine(stopSounds());
            
        }

        

        // Parenting the layout to the room means DoorScript's Destroy of the room also removes the
        // layout.
        layout.transform.parent = this.gameObject.transform;
    }

    IEnumerator stopSounds()
    {
        yield return new WaitForEndOfFrame();
        AudioManager.audioManager.stopEnemySounds();
    }

    public void createWalls()
    {
        // Index i follows the UP, RIGHT, DOWN, LEFT order of sideOffsets. A wallDirs value of 0
        // gives an open wall with a door, and 1 gives a closed wall.
        for (int i = 0; i < 4; i++)
        {
            if (wallDirs[i] == 0)
            {
                // Side walls at indexes 1 and 3 are turned 90 degrees about z to stand vertical.
                if (i == 1 | i == 3)
                {
                    GameObject wall = Instantiate(openWalls[i], this.transform.position + (Vector3)sideOffsets[i], Quaternion.Euler(0,0,90));
                    wall.transform.parent = this.gameObject.transform;
                    wall.transform.localScale = new Vector3(1 * roomSize/2, 1 * roomSize/2, 0);
                    GameObject door = Instantiate(doors[i], this.transform.position + (Vector3)sideOffsets[i], Quaternion.Euler(0, 0, 90));
                    door.transform.parent = wall.transform;
                    // The door's scale is local to the wall, which already has scale roomSize/2.
                    // With roomSize 10 the wall is 5 and the door's local scale is 0.05, giving
                    // 0.25 in the world.
                    door.transform.localScale = new Vector3(0.01f * roomSize/2, 0.01f * roomSize/2, 0);
                }
                if (i == 0 | i == 2)
                {
                    GameObject wall = Instantiate(openWalls[i], this.transform.position + (Vector3)sideOffsets[i], Quaternion.identity);
                    wall.transform.parent = this.gameObject.transform;
                    wall.transform.localScale = new Vector3(1 * roomSize/2, 1 * roomSize/2, 0);
                    GameObject door = Instantiate(doors[i], this.transform.position + (Vector3)sideOffsets[i], Quaternion.identity);
                    door.transform.parent = wall.transform;
                    door.transform.localScale = new Vector3(0.01f * roomSize/2, 0.01f * roomSize/2, 0);
                }
            }
            else if (wallDirs[i] == 1)
            {
                if (i == 1 | i == 3)
                {
                    GameObject wall = Instantiate(closeWalls[i], this.transform.position + (Vector3)sideOffsets[i], Quaternion.Euler(0, 0, 90));
                    wall.transform.parent = this.gameObject.transform;
                    wall.transform.localScale = new Vector3(1 * roomSize / 2, 1 * roomSize / 2, 0);
                }
                if (i == 0 | i == 2)
                {
                    GameObject wall = Instantiate(closeWalls[i], this.transform.position + (Vector3)sideOffsets[i], Quaternion.identity);
                    wall.transform.parent = this.gameObject.transform;
                    wall.transform.localScale = new Vector3(1 * roomSize / 2, 1 * roomSize / 2, 0);
                }
            }
        }
    }
    
}
