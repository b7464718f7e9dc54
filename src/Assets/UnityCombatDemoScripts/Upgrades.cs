/*
 * Holds upgrade behaviours and an upgrade-node hover handler. Most hook in at Start, either by
 * subscribing to static events (dash, knife hit, shot, player hit) or by starting coroutines that
 * restart themselves after each wait. They undo this in OnDestroy by unsubscribing or stopping
 * coroutines. BouncyUpgrade and PiercingUpgrade hold no logic; ShotgunPistol only checks whether
 * they are present.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NodeDetect : MonoBehaviour
{
    int nodeIndex;
    List<string> displayText;

    // Start is called before the first frame update
    void Start()
    {
        // The node's sibling position indexes upgradesList, so child order under the button must
        // match the list order.
        nodeIndex = transform.GetSiblingIndex();
        displayText = GetComponentInParent<ButtonScript>().upgrades.upgradesList[nodeIndex].description;
    }


    public void mouseEntered()
    {
        PlayerStats.playerStats.activateDescription(true);
        PlayerStats.playerStats.displayDescription(displayText);
    }

    public void mouseExited()
    {
        PlayerStats.playerStats.clearDescription();
        PlayerStats.playerStats.activateDescription(false);
    }
}

public class AddDamageAura : MonoBehaviour
{
    public GameObject aura;
    public float range;
    // Start is called before the first frame update
    void Start()
    {
        // The scale is set on the source object before copying, so the instance parented here
        // inherits it. Example: range 0.5 gives scale 10 on both axes.
        aura.transform.localScale = new Vector2(range * 20, range * 20);
        Instantiate(aura, gameObject.transform);
    }
}

public class AddRepellantAura : MonoBehaviour
{
    public GameObject aura;
    public float range;
    // Start is called before the first frame update
    void Start()
    {
        // The scale uses the same range * 20 rule as the damage aura.
        aura.transform.localScale = new Vector2(range * 20, range * 20);
        Instantiate(aura, gameObject.transform);
    }
}

public class BouncyUpgrade : MonoBehaviour
{

}

public class BulletDisintegrationUpgrade : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Removes any enemy projectile that enters this trigger.
        if(collision.tag == "EnemyFire")
        {
            Destroy(collision.gameObject);
        }
    }
}

public class CreepBehavior : MonoBehaviour
{
    public float damage;
    public float lifespan;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("lifeTime");
    }

    IEnumerator lifeTime()
    {
        yield return new WaitForSeconds(lifespan);
        // The creep removes itself after lifespan seconds; OnDestroy stops the timer if it is
        // destroyed earlier.
        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Enemy")
        {
            // Damage is dealt once per trigger entry, not per frame of contact.
            collision.GetComponent<EntityStats>().DealDamage(damage);
        }
    }
}

public class ExplosionAuraUpgrade : MonoBehaviour
{
    public float explosionTime = 2;
    public float radius = 2.5f;
    public float force = 0.05f;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("explosion");
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    IEnumerator explosion()
    {
        // The first pulse fires at Start, then one fires every explosionTime.
        foreach(Collider2D hit in Physics2D.OverlapCircleAll(transform.position, radius))
        {
            if(hit.tag == "EnemyFire")
            {
                Rigidbody2D rb2d = hit.GetComponent<Rigidbody2D>();
                if(rb2d != null)
                {
                    // The direction is not normalized, so the push grows with distance. Example: a
                    // bullet 2 units away with force 0.05 gets a push of magnitude 0.1.
                    Vector2 dir = rb2d.position - (Vector2)transform.position;
                    rb2d.AddForce(force * dir);
                }
            }
        }
        yield return new WaitForSeconds(explosionTime);
        StartCoroutine("explosion");
    }
}

public class InvulDash : MonoBehaviour
{
    PlayerStats playerStats;

    private void Start()
    {
        // The handler subscribes to a static event, so it must be removed in OnDestroy, or
        // invulDash would keep running after this component is gone.
        PlayerMovement.onDash += new PlayerMovement.isDashing(invulDash);
        playerStats = PlayerStats.playerStats;
    }

    private void OnDestroy()
    {
        PlayerMovement.onDash -= new PlayerMovement.isDashing(invulDash);
        StopAllCoroutines();
    }

    void invulDash()
    {
        // Invulnerability covers the dash plus 0.25 s. The coroutine runs on this component, so
        // OnDestroy stops it too.
        StartCoroutine(playerStats.iFrames(GetComponent<PlayerMovement>().setDashTime + 0.25f));
    }
}

public class KnifePoisonUpgrade : MonoBehaviour
{
    private void Start()
    {
        KnifeStab.onKnifeHit += new KnifeStab.knifeHit(KnifePoisonMethod);
    }

    private void OnDestroy()
    {
        KnifeStab.onKnifeHit -= new KnifeStab.knifeHit(KnifePoisonMethod);
    }

    void KnifePoisonMethod(GameObject hit)
    {
        // The knife hit object is a child; poison goes on its parent, which carries the sprite and
        // stats.
        if (hit != null)
        {
            // Any existing poison is destroyed so that the new one starts a fresh duration instead
            // of stacking.
            if (hit.transform.parent.GetComponent<Poison>() != null)
            {
                Destroy(hit.transform.parent.GetComponent<Poison>());
            }
            Poison poison = hit.transform.parent.gameObject.AddComponent<Poison>();
            // Five seconds at 0.5 s ticks of 5 damage comes to roughly 50 total.
            poison.length = 5;
            poison.tickDelay = 0.5f;
            poison.strength = 5;
        }
    }
}

public class PiercingUpgrade : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

public class PoisonAuraUpgrade : MonoBehaviour
{
    public float tickTime = 0.5f;
    public float radius = 5;
    public float damage = 5;
    private void Start()
    {
        StartCoroutine("DoT");
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    IEnumerator DoT()
    {
        foreach (Collider2D hit in Physics2D.OverlapCircleAll(transform.position, radius))
        {
            // Only hitbox colliders count; damage goes to the EntityStats on their parent, once
            // per hitbox found in each tick.
            if(hit.tag == "EnemyHitbox")
            {
                hit.GetComponentInParent<EntityStats>().DealDamage(damage);
            }
        }
        yield return new WaitForSeconds(tickTime);
        StartCoroutine("DoT");
    }
}

public class ShotgunPistol : MonoBehaviour
{
    WeaponStats weaponStats;
    // Start is called before the first frame update
    void Start()
    {
        SimpleShot.shooting += new SimpleShot.isShooting(shotgunShot);
        weaponStats = GetComponent<WeaponStats>();
    }

    private void OnDestroy()
    {
        SimpleShot.shooting -= new SimpleShot.isShooting(shotgunShot);
    }

    void shotgunShot(Vector2 direction)
    {
        // Each shot event spawns four pellets from the first child's position.
        for(int i = 0; i < 4; i++)
        {
            GameObject go = Instantiate(GetComponent<SimpleShot>().projectile, transform.GetChild(0).position, Quaternion.identity);
            // Each axis is offset within ±(accuracy + 0.1), so accuracy 0 still spreads by ±0.1.
            // The offset is added to direction before scaling by projectileForce.
            Vector2 randDir = new Vector2(UnityEngine.Random.Range(-weaponStats.accuracy - 0.1f, weaponStats.accuracy + 0.1f),
                UnityEngine.Random.Range(-weaponStats.accuracy - 0.1f, weaponStats.accuracy + 0.1f)); 
            // Stops pellets from colliding with the player who fired them.
            Physics2D.IgnoreCollision(go.GetComponent<Collider2D>(), PlayerStats.playerStats.player.GetComponent<Collider2D>());
            if (gameObject.GetComponent<BouncyUpgrade>() != null)
            {
                // With BouncyUpgrade present, the collider is made solid so pellets collide
                // physically instead of passing through as triggers.
                go.GetComponent<CircleCollider2D>().isTrigger = false;
            }
            if (gameObject.GetComponent<PiercingUpgrade>() != null)
            {
                go.GetComponent<BulletBehavior>().canPierce = true;
            }
            go.GetComponent<BulletBehavior>().damage = weaponStats.damage;
            go.GetComponent<BulletBehavior>().range = weaponStats.range;
            go.GetComponent<Rigidbody2D>().velocity = (direction + randDir) * weaponStats.projectileForce;
        }
    }
}

public class ThornmailUpgrade : MonoBehaviour
{
    PlayerStats playerStats;
    private void Start()
    {
        playerStats = PlayerStats.playerStats;
        PlayerStats.onHit += new PlayerStats.tookDamage(ThornmailMethod);
    }
    private void OnDestroy()
    {
        PlayerStats.onHit -= new PlayerStats.tookDamage(ThornmailMethod);
    }

    void ThornmailMethod(float damage, GameObject giver)
    {
        if (giver != null)
        {
            // Reflects five times the damage taken. Example: taking 10 deals 50 back to the
            // source.
            giver.GetComponent<EntityStats>().DealDamage(damage * 5);
        }
    }
}
