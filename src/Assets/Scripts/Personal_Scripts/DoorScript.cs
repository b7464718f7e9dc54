/*
 * Runs one door of a room. The door starts as a closed, solid door and opens into a trigger once
 * its GameRoom reports isCompleted. When the player then touches it, the door clears leftover
 * shots and tagged objects and credits consumables to PlayerStats. It then spawns a new room at
 * the origin, places the player at the opposite side, steps the RoomStats grid coordinates one
 * cell in its direction, and destroys the old room.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DoorScript : MonoBehaviour
{
    /// <summary>
    /// Player entry points inside the new room, in the same order as the state values UP, RIGHT,
    /// DOWN, LEFT.
    /// </summary>
    List<Vector2> sideOffsets = new List<Vector2>();
    public enum state { UP, RIGHT, DOWN, LEFT, NONE}
    public state dir;
    GameObject newRoom;
    public GameObject gameRoom;
    GameObject parentRoom;
    GameRoom gameRoomScript;
    RoomStats roomStats;
    public float roomSize;
    PlayerStats playerStats;

    public Sprite closedDoorSprite;
    public Sprite openDoorSprite;

    GameObject[] GOlist;
    GameObject portalInstance;

    // Start is called before the first frame update
    void Start()
    {
        roomStats = RoomStats.roomStats;
        playerStats = PlayerStats.playerStats;
        // GameRoom.createWalls parents each door under a wall, which sits under the room, so the
        // room is the door's grandparent.
        parentRoom = gameObject.transform.parent.gameObject.transform.parent.gameObject;
        gameRoomScript = parentRoom.GetComponent<GameRoom>();
        roomSize = gameRoomScript.roomSize;
        // With roomSize 10 these give 4 up, 3.75 to each side and -3.5 down. All sit inside the
        // walls, which GameRoom places at 4.5.
        sideOffsets.Add(new Vector2(0, roomSize * 5 * .08f));
        sideOffsets.Add(new Vector2(roomSize * 5 * .075f, 0));
        sideOffsets.Add(new Vector2(0, -roomSize * 5 * .07f));
        sideOffsets.Add(new Vector2(-roomSize * 5 * .075f, 0));
        gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
        gameObject.GetComponent<SpriteRenderer>().sprite = closedDoorSprite;
        if(dir == state.RIGHT | dir == state.DOWN)
        {
            GetComponent<SpriteRenderer>().flipY = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame until the room is cleared; disabling the script below makes this
        // unlock run only once.
        if (gameRoomScript.isCompleted == true)
        {          
            gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
            gameObject.GetComponent<SpriteRenderer>().sprite = openDoorSprite;
            gameObject.tag = "Untagged";
            AudioManager.audioManager.stopEnemySounds();
            // In a boss room every open door makes this call, so createPortal's null check keeps
            // it to a single portal.
            if (gameRoomScript.roomScript.roomType == Room.type.BOSS)
            {
                gameRoomScript.createPortal();
            }
            if (gameObject.transform.childCount > 0)
            {
                Destroy(gameObject.transform.GetChild(0).gameObject);
            }
            // Unity still sends trigger callbacks to a disabled MonoBehaviour, so OnTriggerStay2D
            // keeps working after this.
            this.enabled = false;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Player" && gameRoomScript.isCompleted == true)
        {
            if (gameRoomScript.roomScript.roomType == Room.type.BOSS)
            {
                gameRoomScript.destroyPortal();
            }
           
            // Scans every active GameObject in the scene on each stay event while the player
            // touches the open door.
            GOlist = FindObjectsOfType(typeof(GameObject)) as GameObject[];
            foreach (GameObject GO in GOlist)
            {
                if (GO.tag == "BulletFire" | GO.tag == "EnemyFire" | GO.tag == "Perishable")
                {
                    Destroy(GO);
                }
                else if (GO.tag == "Consumables")
                {

                    // Each object tagged Consumables must carry a CurrencyPickup, because
                    // GetComponent's result is used without a check.
                    if (GO.GetComponent<CurrencyPickup>().currObj == CurrencyPickup.pickUpObject.COIN)
                    {
                        playerStats.gainCoins(GO.GetComponent<CurrencyPickup>().pickupGain);
                    }
                    else if (GO.GetComponent<CurrencyPickup>().currObj == CurrencyPickup.pickUpObject.BATTERY)
                    {
                        playerStats.gainBatteries(GO.GetComponent<CurrencyPickup>().pickupGain);
                    }
                    Destroy(GO);

                }
            }

            // The player enters from the opposite side: leaving UP spawns at the DOWN offset,
            // index 2, and so on for each direction.
            if (dir == state.UP)
            {
                PlayerStats.playerStats.player.transform.position = sideOffsets[2];
                newRoom = Instantiate(gameRoom, this.transform.position, Quaternion.identity);
                // The new room always sits at the origin, whatever the door's position, so the
                // fixed sideOffsets line up with it.
                newRoom.transform.position = new Vector3(0, 0, 0);
                roomStats.currY++;

            }
            else if (dir == state.RIGHT)
            {
                PlayerStats.playerStats.player.transform.position = sideOffsets[3];
                newRoom = Instantiate(gameRoom, this.transform.position, Quaternion.identity);
                newRoom.transform.position = new Vector3(0, 0, 0);
                roomStats.currX++;

            }
            else if (dir == state.DOWN)
            {
                PlayerStats.playerStats.player.transform.position = sideOffsets[0];
                newRoom = Instantiate(gameRoom, this.transform.position, Quaternion.identity);
                newRoom.transform.position = new Vector3(0, 0, 0);
                roomStats.currY--;
            }
            else if (dir == state.LEFT)
            {
                PlayerStats.playerStats.player.transform.position = sideOffsets[1];
                newRoom = Instantiate(gameRoom, this.transform.position, Quaternion.identity);
                newRoom.transform.position = new Vector3(0, 0, 0);
                roomStats.currX--;
            }
            // Unity destroys the old room, with its doors and layout, at the end of the frame, so
            // the rest of this method still runs.
            Destroy(parentRoom);
            playerStats.gameRoom = newRoom;
            roomStats.updateMiniMap();
        }
    }
          
}
