/*
 * Spawns a random number of coins and maybe one gem at random offsets up to dropRange from its
 * position when it starts, then deletes itself, acting as a one-shot loot drop.
 */
using UnityEngine;

public class CreateLootDrop : MonoBehaviour
{
    public int coinMin;
    public int coinMax;
    public float gemChance;
    private bool gemDrop = false;
    public float dropRange;
    public GameObject coin;
    public GameObject gem;

    // Start is called before the first frame update
    void Start()
    {
        // Integer Random.Range excludes its maximum, so the +1 makes coinMax reachable: coinMin 2
        // and coinMax 4 give 2 to 4 coins.
        int coinDrop = Random.Range(coinMin, coinMax + 1);
        if (gemChance > Random.Range(0.0f, 100.0f)) {
            gemDrop = true;
        }

        for(int i = 0; i < coinDrop; i++) {
            Instantiate(coin, new Vector2(transform.position.x, transform.position.y) + new Vector2(Random.Range(0.0f, dropRange), Random.Range(0.0f, dropRange)), Quaternion.identity );
        }

        if (gemDrop) {
            Instantiate(gem, new Vector2(transform.position.x, transform.position.y) + new Vector2(Random.Range(0.0f, dropRange), Random.Range(0.0f, dropRange)), Quaternion.identity);
        }

        Destroy(gameObject);
    }
}
