using UnityEngine;

public class SimpleGunBehavior : MonoBehaviour
{
    private enum flip
    {
        LEFT,
        RIGHT
    }

    private Vector2 mousePos;
    private Vector2 spaceMousePos;

    public float weaponAngle;
    public Vector2 direction;

    private flip flipDir = flip.RIGHT;

    // Start is called before the first frame update
    void Start()
    {


        //if is not the simpleGun, disable this script
        if (PlayerStats.whichChar != Characters.PISTOL)
        {
            gameObject.SetActive(false);
        }


    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerStats.playerStats.mainCam != null)
        {
            // Get the mouse position in screen space coordinates
            mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

            // Convert the mouse position to world space coordinates
            spaceMousePos = PlayerStats.playerStats.mainCam.ScreenToWorldPoint(mousePos);

            pointWeapon();

            if (flipDir == flip.RIGHT)
            {
                if (weaponAngle > 110 || weaponAngle < -110)
                {
                    flipWeapon();
                    flipDir = flip.LEFT;
                }
            }
            else if (flipDir == flip.LEFT)
            {
                if (weaponAngle < 70 && weaponAngle > -70)
                {
                    flipWeapon();
                    flipDir = flip.RIGHT;
                }
            }
        }
    }

    private void flipWeapon()
    {
        gameObject.transform.localPosition = new Vector2(gameObject.transform.localPosition.x * -1, gameObject.transform.localPosition.y);
        gameObject.transform.localRotation = Quaternion.Euler(0, 0, 180);
        gameObject.transform.localScale = Vector3.Scale(gameObject.transform.localScale, new Vector3(1, -1, 1));
    }

    private void pointWeapon()
    {
        // Calculate the direction Vector between the mouse position and the gameObject
        direction = spaceMousePos - (Vector2)gameObject.transform.parent.transform.position;

        // Calculate the angle between the direction Vector and the positive x-axis
        weaponAngle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        gameObject.transform.eulerAngles = direction;

        // Rotate the object to face the mouse position
        Quaternion targetRotation = Quaternion.AngleAxis(weaponAngle, Vector3.forward);
        gameObject.transform.rotation = targetRotation;
    }
}
