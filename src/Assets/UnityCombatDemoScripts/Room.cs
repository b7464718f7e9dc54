/*
 * Grows a grid of rooms outward from a root room. After a delay, each room raycasts in four
 * directions against the shared RoomStats layer mask and spawns a copy of roomSpawner into each
 * free neighbouring cell. The state given to each copy decides whether that copy grows further.
 * Every room registers in RoomStats.rooms and reports to RoomStats.checkDone when it finishes.
 * checkDone then calls createSelf on every room to work out wallDirs, and createWalls turns
 * wallDirs into wall objects. Directions are indexed 0 up, 1 right, 2 down, 3 left, as returned by
 * RoomStats.getDir.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room : MonoBehaviour
{
    public enum state
    {
        NORMAL,
        DEAD,
        CONNECTOR,
    }
    public enum comp
    {
        UNFINISHED,
        COMPLETED,
    }
    public enum type
    {
        NORMAL,
        BOSS,
        UPGRADE,
    }
    private RoomStats roomStats;
    public GameObject roomLayout;
    /// <summary>
    /// Holds one entry per direction in getDir order. createSelf writes 1 for a closed side and 0
    /// for an open one, and createWalls reads these values.
    /// </summary>
    public List<int> wallDirs;
    public float waitTime = 0.5f;
    private Rigidbody2D rb2d;
    public int maxBranches;
    public GameObject roomSpawner;
    public int branch;
    private RaycastHit2D hit;
    private Vector2 checkDir;
    private int newMaxBranches;
    public GameObject newRoom;
    public bool isFinished;
    public state nodeState;
    private int connectorRand1;
    private int connectorRand2;
    private int connectorWalls;
    /// <summary>
    /// A value of -1 means no side. A connector room is given the side that faces back toward the
    /// room that spawned it.
    /// </summary>
    public int connectedSide = -1;
    public List<GameObject> closeWalls;
    public List<GameObject> openWalls;
    [HideInInspector]
    public List<Vector2> sideOffsets = new List<Vector2>();
    public int gridX = 0;
    public int gridY = 0;
    public comp completion = comp.UNFINISHED;
    public type roomType = type.NORMAL;

    // Start is called before the first frame update
    void Start()
    {
        roomStats = RoomStats.roomStats;
        if (roomType == type.NORMAL)
        {
            roomLayout = roomStats.roomLayouts[Random.Range(0, roomStats.roomLayouts.Count)];
        }
        else if (roomType == type.BOSS)
        {
            roomLayout = roomStats.bossLayouts[Random.Range(0, roomStats.bossLayouts.Count)];
        }
        // Only a room whose branch is 0 registers itself here. Spawned rooms have branch
        // incremented and are added to the list by the room that spawned them.
        if (branch == 0)
        {
            roomStats.rooms.Add(GetComponent<Room>());
        }
        // Wall anchor points sit 0.45 * roomSize from the centre, in getDir order. With roomSize
        // 10 they are 4.5 units up, right, down and left.
        sideOffsets.Add(new Vector2(0, roomStats.roomSize * 5 * 0.09f));
        sideOffsets.Add(new Vector2(roomStats.roomSize * 5 * 0.09f, 0));
        sideOffsets.Add(new Vector2(0, -roomStats.roomSize * 5 * 0.09f));
        sideOffsets.Add(new Vector2(-roomStats.roomSize * 5 * 0.09f, 0));
        StartCoroutine("wait");
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(waitTime);
        rb2d = GetComponent<Rigidbody2D>();
        connectorRand1 = Random.Range(0, 3);
        connectorRand2 = Random.Range(0, 3);
        // DEAD rooms never grow, and growth stops once roomsMade exceeds maxRooms - 2. The check
        // is made once per room, so a room that passes it can still add up to four rooms.
        if (nodeState != state.DEAD && roomStats.roomsMade <= roomStats.maxRooms - 2)
        {
            for (int i = 0; i < 4; i++)
            {
                // Children always get fewer branches than their parent. maxBranches 4 gives a
                // value from 0 to 2, while maxBranches of 2 or less always gives 0, which leads to
                // the DEAD case below.
                newMaxBranches = Random.Range(0, maxBranches - 1);
                checkDir = roomStats.getDir(i);
                hit = Physics2D.Raycast(transform.position, checkDir, Mathf.Infinity, roomStats.layerMask);
                // A direction counts as free when no collider on the mask is hit, or when the
                // nearest one is at least one room size away.
                if (hit.collider == null | hit.distance >= roomStats.roomSize)
                {
                    if (newMaxBranches > 0 && nodeState == state.CONNECTOR && i == (connectedSide+1) % 4 | i == (connectedSide+3) % 4)
                    {
                        newRoom = Instantiate(roomSpawner, transform.position + (Vector3)checkDir * roomStats.roomSize, Quaternion.identity);
                        newRoom.GetComponent<Room>().nodeState = state.DEAD;
                        connectorWalls++;
                    }
                    else if (newMaxBranches > 0 && Random.Range(0.0f, 1.0f) > 0.4f)
                    {
                        newRoom = Instantiate(roomSpawner, transform.position + (Vector3)checkDir * roomStats.roomSize, Quaternion.identity);
                        newRoom.GetComponent<Room>().maxBranches = newMaxBranches;   
                        newRoom.GetComponent<Room>().nodeState = state.NORMAL;
                    }
                    else if (newMaxBranches > 0 && Random.Range(0.0f, 1.0f) > 0.5f)
                    {
                        newRoom = Instantiate(roomSpawner, transform.position + (Vector3)checkDir * roomStats.roomSize, Quaternion.identity);
                        newRoom.GetComponent<Room>().nodeState = state.CONNECTOR;
                        newRoom.GetComponent<Room>().maxBranches = newMaxBranches;
                        newRoom.GetComponent<Room>().connectedSide = roomStats.getOpposite(i);
                    }
                    else
                    {
                        newRoom = Instantiate(roomSpawner, transform.position + (Vector3)checkDir * roomStats.roomSize, Quaternion.identity);
                        newRoom.GetComponent<Room>().nodeState = state.DEAD;
                    }
                    newRoom.GetComponent<Room>().branch++;
                    newRoom.transform.parent = transform.parent;
                    // Shifts the new room's grid cell one step in direction i: up and right raise
                    // gridY and gridX, while down and left lower them.
                    switch (i)
                    {
                        case 0:
                            newRoom.GetComponent<Room>().gridY++;
                            break;
                        case 1:
                            newRoom.GetComponent<Room>().gridX++;
                            break;
                        case 2:
                            newRoom.GetComponent<Room>().gridY--;
                            break;
                        case 3:
                            newRoom.GetComponent<Room>().gridX--;
                            break;
                    }
                    roomStats.rooms.Add(newRoom.GetComponent<Room>());
                    // roomsMade counts only rooms that are not DEAD. DEAD rooms are removed later
                    // by RoomStats.checkDone.
                    if (newRoom.GetComponent<Room>().nodeState != state.DEAD)
                    {
                        roomStats.roomsMade++;
                    }
                }
            }
        }
        isFinished = true;
        // Every room reports in when it finishes, but checkDone proceeds only once every
        // registered room is finished.
        roomStats.checkDone();
    }

    /// <summary>
    /// For each direction with a room within one room size, this marks that neighbour's facing side
    /// as open; otherwise it marks this room's own side as closed. This room's open sides are set
    /// by its neighbours' passes, so the result is complete only after every room has run this
    /// method.
    /// </summary>
    public void createSelf()
    {
        rb2d = GetComponent<Rigidbody2D>();
        for (int i = 0; i < 4; i++)
        {
            checkDir = roomStats.getDir(i);
            hit = Physics2D.Raycast(transform.position, checkDir, Mathf.Infinity, roomStats.layerMask);
            if (hit.collider != null && hit.distance <= roomStats.roomSize)
            {
                hit.collider.GetComponent<Room>().wallDirs[roomStats.getOpposite(i)] = 0;
            }
            else
            {
                wallDirs[i] = 1;
            }
        }
    }

    public void createWalls()
    {
        for (int i = 0; i < 4; i++)
        {
            if (wallDirs[i] == 0)
            {
                // Odd directions (right and left) get walls rotated 90 degrees about Z, and even
                // directions (up and down) are left unrotated. Walls are scaled to roomSize / 2,
                // so roomSize 10 gives 5. A wallDirs value other than 0 or 1 produces no wall.
                if (i % 2 == 1)
                {
                    GameObject wall = Instantiate(openWalls[i], transform.position + (Vector3)sideOffsets[i], Quaternion.Euler(0, 0, 90));  
                    wall.transform.parent = this.gameObject.transform;
                    wall.transform.localScale = new Vector3(1 * roomStats.roomSize / 2, 1 * roomStats.roomSize / 2, 0);
                }
                if (i % 2 == 0)
                {
                    GameObject wall = Instantiate(openWalls[i], transform.position + (Vector3)sideOffsets[i], Quaternion.identity);
                    wall.transform.parent = this.gameObject.transform;
                    wall.transform.localScale = new Vector3(1 * roomStats.roomSize / 2, 1 * roomStats.roomSize / 2, 0);
                }
            }
            else if (wallDirs[i] == 1)
            {
                if (i % 2 == 1)
                {
                    GameObject wall = Instantiate(closeWalls[i], transform.position + (Vector3)sideOffsets[i], Quaternion.Euler(0, 0, 90));
                    wall.transform.parent = this.gameObject.transform;
                    wall.transform.localScale = new Vector3(1 * roomStats.roomSize / 2, 1 * roomStats.roomSize / 2, 0);
                }
                else if (i % 2 == 0)
                {
                    GameObject wall = Instantiate(closeWalls[i], transform.position + (Vector3)sideOffsets[i], Quaternion.identity);
                    wall.transform.parent = this.gameObject.transform;
                    wall.transform.localScale = new Vector3(1 * roomStats.roomSize / 2, 1 * roomStats.roomSize / 2, 0);
                }
            }
        }
    }
}
