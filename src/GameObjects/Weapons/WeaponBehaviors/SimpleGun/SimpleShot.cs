using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SimpleShot : MonoBehaviour
{
    public GameObject projectile;

    private GameObject firePoint;

    public delegate void isShooting(Vector2 direction);
    public static event isShooting shooting;

    private WeaponStats weaponStats;
    private BulletBehavior bulletBehavior;
    private bool canShoot = true;
    private bool reloading = false;
    private int ammo;
    private float reloadTimer;

    // Start is called before the first frame update
    void Start()
    {
        weaponStats = gameObject.GetComponent<WeaponStats>();
        firePoint = gameObject.transform.Find("FirePoint").gameObject;
        
        ammo = weaponStats.ammoPerClip;
        PlayerStats.playerStats.updateMaxAmmoCount(ammo);
        PlayerStats.playerStats.updateAmmoCount(ammo, ammo);
    }

    // Update is called once per frame
    void Update()
    {
        // Check if the left mouse button is held down
        if (Input.GetMouseButton(0) && !reloading && canShoot && ammo > 0 && Time.timeScale > 0)
        {
            // Call the Shoot function
            StartCoroutine(shoot());
        } else if (Input.GetMouseButton(0) && !reloading && ammo == 0 && canShoot)
        {
            reloading = true;
            AudioManager.audioManager.playSound("Reload");

            reloadTimer = weaponStats.reloadCD;
            
            PlayerStats.playerStats.setReloadActive(true);
        }
        else if (Input.GetKeyDown(KeyCode.R) && !reloading && ammo != weaponStats.ammoPerClip)
        {
            reloading = true;
            AudioManager.audioManager.playSound("Reload");

            reloadTimer = weaponStats.reloadCD;

            PlayerStats.playerStats.setReloadActive(true);
        }
        else if (reloading)
        {
            reloadTimer -= Time.deltaTime;
            PlayerStats.playerStats.updateReload(1 - (reloadTimer / weaponStats.reloadCD));
            if (reloadTimer < 0)
            {
                ammo = weaponStats.ammoPerClip;
                PlayerStats.playerStats.updateAmmoCount(ammo, ammo);
                reloading = false;

                PlayerStats.playerStats.setReloadActive(false);
            }
        }
    }

    private IEnumerator shoot()
    {
        // Set canShoot to false to prevent multiple instances from being created on a single input
        canShoot = false;

        // Instantiate the prefab at the fire point's position
        GameObject bullet = Instantiate(projectile, firePoint.transform.position, Quaternion.identity);

        //applies the weapon's stats to the bullet/projectile
        bullet.GetComponent<BulletBehavior>().damage = weaponStats.damage;
        bullet.GetComponent<BulletBehavior>().range = weaponStats.range;

        //checks for specific upgrades
        if (this.gameObject.GetComponent<BouncyUpgrade>() != null)
        {
            bullet.GetComponent<CircleCollider2D>().isTrigger = false;
        }

        if (this.gameObject.GetComponent<PiercingUpgrade>() != null)
        {
            bullet.GetComponent<BulletBehavior>().canPierce = true;
        }

        //plays the gunshot sound
        AudioManager.audioManager.playSound("Gunshot");

        //shakes the camera
        StartCoroutine(PlayerStats.playerStats.mainCam.gameObject.GetComponent<CameraShake>().cameraShake(.1f, .05f));

        //ignores collision between player and projectile
        Physics2D.IgnoreCollision(bullet.GetComponent<Collider2D>(), PlayerStats.playerStats.player.GetComponent<Collider2D>());

        // Get the mouse position in world space coordinates
        Vector2 mousePosition = PlayerStats.playerStats.mainCam.ScreenToWorldPoint(Input.mousePosition);

        // Set the gameObject's position as a Vector2 object
        Vector2 gameObjectPosition = transform.position;

        // Calculate the direction Vector between the mouse position and the gameObject
        Vector2 direction = (mousePosition - gameObjectPosition).normalized;

        //Slightly changes direction based on accuracy
        Vector2 impreciseness = new Vector2(Random.Range(-weaponStats.accuracy, weaponStats.accuracy), Random.Range(-weaponStats.accuracy, weaponStats.accuracy));

        //ignores collision between player and projectile
        Physics2D.IgnoreCollision(bullet.GetComponent<Collider2D>(), PlayerStats.playerStats.player.GetComponent<Collider2D>());

        // Apply a force in the specified direction to the prefab's Rigidbody component
        bullet.GetComponent<Rigidbody2D>().velocity = (direction + impreciseness).normalized * weaponStats.projectileForce;

        //Event that triggers whenever player shoots
        if (shooting != null)
            shooting(direction);

        ammo--;
        PlayerStats.playerStats.updateAmmoCount(ammo, weaponStats.ammoPerClip);

        // Wait for the specified amount of time before allowing the player to shoot again
        yield return new WaitForSeconds(weaponStats.fireRate);

        // Set canShoot to true so the player can shoot again
        canShoot = true;
    }
}
