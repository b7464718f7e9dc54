/*
 * Holds tunable weapon stats. Start caches the Animator and scales damage for weapons whose parent
 * is tagged Enemy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WeaponStats : MonoBehaviour
{
    public float damage = 0.69f;
    public float fireRate = 5;
    public float range = 4;
    public float accuracy;
    public float projectileForce = 5;
    public int ammoPerClip = 10;
    public float reloadCD = 2;
    public Animator weaponAnimator;

    // Start is called before the first frame update
    void Start()
    {
        weaponAnimator = gameObject.GetComponent<Animator>();
        if(transform.parent.tag == "Enemy")
        {
            // levelDiffMult is indexed by the scene build index minus 2. Example: scene 3 uses
            // entry 1.
            damage *= PlayerStats.playerStats.levelDiffMult[SceneManager.GetActiveScene().buildIndex - 2];
        }
    }
}
