using UnityEngine;

public class MinimapFollow : MonoBehaviour
{
    private RoomStats roomStats;
    public Camera miniCam;
    // Start is called before the first frame update
    void Start()
    {
        roomStats = RoomStats.roomStats;
        miniCam = gameObject.GetComponent<Camera>();
        miniCam.orthographicSize = roomStats.roomSize * 4;
    }
}
