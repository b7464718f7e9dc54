/*
 * Holds the shared room-generation settings and the list of all rooms, reached through a static
 * singleton. Room instances grow the layout and call checkDone. Once every room is finished,
 * checkDone either regrows from an existing room when too few rooms were made, or finalises the
 * layout: it removes dead rooms, picks the boss room, resolves walls, strips physics and spawns
 * the game room. updateMiniMap then centres the minimap camera on the current cell and turns a
 * pointer toward the boss room.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomStats : MonoBehaviour
{
    public static RoomStats roomStats;
    public GameObject portal;
    public int currX;
    public int currY;
    public GameObject gameRoom;
    public GameObject bossPointerPrefab;
    GameObject bossPointer;
    public GameObject bossMarker;
    Vector2 currBossDir = Vector2.up;
    Vector2 bossDir;
    public List<GameObject> roomLayouts;
    public List<GameObject> bossLayouts;
    Room bossRoom;

    private void OnDestroy()
    {
        // The static field is cleared only if this is the registered instance, so destroying a
        // duplicate leaves the real singleton in place.
        if(this == roomStats)
        {
            roomStats = null;
        }
    }

    private void Awake()
    {
        if(roomStats != null)
        {
            // The first instance becomes the singleton. Any later instance removes only its own
            // component, not its GameObject.
            Destroy(this);
            return;
        }
        roomStats = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        layerMask = LayerMask.GetMask("Minimap");
        bossPointer = Instantiate(bossPointerPrefab, GameObject.Find("UI Overlay").transform.Find("Static UI Panel").Find("MinimapWindow").Find("MAINMINIMAP"));
    }

    public void updateMiniMap()
    {
        // Centres the camera on the current cell. For example, cell (2,-1) with roomSize 10 gives
        // (20, -10, -10).
        PlayerStats.playerStats.miniCam.gameObject.transform.position = new Vector3(currX * roomSize, currY * roomSize, -10);
        if (bossRoom.gridX != currX | bossRoom.gridY != currY)
        {
            if (!bossPointer.activeSelf)
            {
                bossPointer.SetActive(true);
            }
            bossDir = (new Vector2(bossRoom.gridX, bossRoom.gridY) - new Vector2(currX, currY)).normalized;
            // Rotates by the signed angle from the previous direction to the new one, so the
            // pointer's total turn follows bossDir. For example, turning from up to right is -90
            // degrees.
            bossPointer.transform.RotateAround(bossPointer.transform.parent.transform.TransformPoint(Vector3.zero), Vector3.forward, Vector2.SignedAngle(currBossDir, bossDir));
            currBossDir = bossDir;
        }
        else if(bossRoom.gridX == currX && bossRoom.gridY == currY)
        {
            bossPointer.SetActive(false);
        }
    }

    public int getOpposite(int dir)
    {
        // Maps 0 to 2 and 1 to 3 and back again; for example, 3 gives 1.
        return (dir + 2) % 4;
    }

    public Vector2 getDir(int dir)
    {
        switch (dir)
        {
            case 0:
                return Vector2.up;
            case 1:
                return Vector2.right;
            case 2:
                return Vector2.down;
            case 3:
                return Vector2.left;
            default:
                return Vector2.zero;
        }
    }

    public Room getRoom(int x, int y)
    {
        foreach (Room room in rooms)
        {
            if (room.gridX == x && room.gridY == y)
            {
                return room;
            }
        }
        return null;
    }

    public void setRoomComp(int x, int y)
    {
        foreach (Room room in rooms)
        {
            if (room.gridX == x && room.gridY == y)
            {
                room.completion = Room.comp.COMPLETED;
            }
        }
    }

    public void checkDone()
    {
        foreach (Room room in rooms)
        {
            if (!room.isFinished)
            {
                return;
            }
        }

        if (roomsMade < maxRooms - 2)
        {
            // Each check that finds the room count unchanged since the last regrow steps one room
            // further back. For example, with Count 12, lastGood 12 and inCase 1, inCase becomes 2
            // and rooms[10] is cloned.
            if (rooms.Count == lastGood)
            {
                inCase++;
            }
            else
            {
                inCase = 1;
            }
            // The clone is reset to NORMAL and unfinished, with ample branches, and replaces the
            // original at the end of the list. It calls checkDone again when its own wait
            // finishes.
            GameObject reRoom = Instantiate(rooms[rooms.Count - inCase].gameObject, rooms[rooms.Count - inCase].gameObject.transform.position, Quaternion.identity);
            reRoom.transform.parent = rooms[0].transform.parent;
            reRoom.GetComponent<Room>().nodeState = Room.state.NORMAL;
            reRoom.GetComponent<Room>().isFinished = false;
            reRoom.GetComponent<Room>().maxBranches = maxRooms * 10;
            Destroy(rooms[(rooms.Count - inCase)].gameObject);
            rooms.RemoveAt(rooms.Count - inCase);
            rooms.Add(reRoom.GetComponent<Room>());
            lastGood = rooms.Count;
            return;
        }

        for (int i = 0; i < rooms.Count; i++)
        {
            if (rooms[i].nodeState == Room.state.DEAD)
            {
                // DestroyImmediate removes dead rooms at once, so the createSelf raycasts below
                // cannot hit them. The i-- rechecks the slot that the removal shifted into.
                DestroyImmediate(rooms[i].gameObject);
                rooms.RemoveAt(i);
                i--;
            }
        }
        makeSpecialRooms();
        foreach (Room room in rooms)
        {
            room.createSelf();
        }
        rooms[0].createWalls();

        foreach (Room room in rooms)
        {
            GameObject go = room.gameObject;
            // Destroy takes effect only at the end of the frame, so the physics components are
            // removed only after the createSelf raycasts above have run.
            Destroy(go.GetComponent<Rigidbody2D>());
            Destroy(go.GetComponent<BoxCollider2D>());
        }
        PlayerStats.playerStats.gameRoom = Instantiate(gameRoom);
        updateMiniMap();
    }

    public void makeSpecialRooms()
    {
        // The last room left in the list after dead rooms are removed becomes the boss room.
        // updateMiniMap depends on this field being set.
        bossRoom = rooms[rooms.Count - 1];
        bossRoom.roomType = Room.type.BOSS;
        bossRoom.roomLayout = bossLayouts[Random.Range(0, roomStats.bossLayouts.Count)];
        Instantiate(bossMarker, bossRoom.gameObject.transform).transform.localPosition = Vector2.zero;
    }

    public int maxRooms = 100;
    public List<Room> rooms = new List<Room>();
    public float roomSize;
    public int roomsMade;
    /// <summary>
    /// inCase and lastGood track consecutive regrow attempts in checkDone.
    /// </summary>
    int inCase = 1;
    int lastGood;
    public int layerMask;
}
