using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private Transform player;
    private Vector3 smoothVel = Vector3.zero;
    public float smoothing;
    public Vector3 offset = new Vector3(0, 0, -10);
    private Vector3 newPosition;
    private Vector3 mousePos;
    private float camThreshholdX;
    private float camThreshholdY;

    //from game sizes it was calculated that where the orthographic size was a constant 10, at a wide screen dim of 19.2:10.8,
    //game window is seen. Using that, the screen dim ratio, and the actual screen dims, outside room borders can be
    //calculated. Since the screen will be panned sometimes, half of this distance is the needed camera threshhold value.
    private void Start()
    {
        player = PlayerStats.playerStats.player.transform;

        float vertDim = 10;
        float widthToHeight = Screen.height / 10f; //the scalar between the unit dimensions and the physical size
        float horizDim = Screen.width / widthToHeight;

        camThreshholdY = (RoomStats.roomStats.roomSize - vertDim) / 2;
        camThreshholdX = (RoomStats.roomStats.roomSize - horizDim) / 2;

    }
    private void FixedUpdate()
    {
        if (player != null)
        {
            mousePos = transform.GetChild(0).GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
            mousePos += offset * 2;
            newPosition = (mousePos + player.transform.position) / 2;
            newPosition = (newPosition + player.transform.position) / 2;
            if (newPosition.x > camThreshholdX)
                newPosition.x = camThreshholdX;
            else if (newPosition.x < -camThreshholdX)
                newPosition.x = -camThreshholdX;

            if (newPosition.y > camThreshholdY)
                newPosition.y = camThreshholdY;
            else if (newPosition.y < -camThreshholdY)
                newPosition.y = -camThreshholdY;

            transform.position = newPosition;
        }
    }
}
