using UnityEngine;

public class KnightAttack : MonoBehaviour
{
    public GameObject player;
    private GameObject weapon;
    public WeaponStats weaponStats;



    // Start is called before the first frame update
    void Start()
    {
        // Looked up once at start, so a weapon child added later is not found.
        weapon = GetChildByTag.FindGameObjectInChildWithTag(gameObject, "Enemy Weapon");

    }

    // Update is called once per frame
    void Update()
    {
    }
}
