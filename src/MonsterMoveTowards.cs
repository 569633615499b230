using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A pooled monster: it walks towards the baby and loses health to the weapon's shot. At 0 it
/// explodes, gives one point and goes back into its pool at full health.
/// </summary>
public class MonsterMoveTowards : MonoBehaviour {

    public BabyController theBabyController;
    public LevelManager theLevelManager;
    public Text ScoreCountText;

    public GameObject target;
    public GameObject go;
    public GameObject deathsplosion;

    public float speed;
    public float healthPoint;
    public float maxhealthPoint;

    // Update is called once per frame
    void Update()
    {
        float step = speed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, target.transform.position, step);
    }

    // The death is taken here, after every Update, so a BombShell on this monster sees the low
    // health in its own Update first.
    void LateUpdate()
    {
        if (healthPoint <= 0)
        {
            go = Instantiate(deathsplosion, transform.position, Quaternion.identity);
            theLevelManager.ScoreCount += 1;
            ScoreCountText.text = "" + theLevelManager.ScoreCount;

            // Full health again for the next time the pool hands it out.
            healthPoint = maxhealthPoint;
            gameObject.SetActive(false);
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        // Each touch of the shot takes the weapon's multiplier, twice that with double damage.
        if (other.tag == "Original Power 2")
        {
            if (theBabyController.doubleDmg == true)
            {
                healthPoint -= theBabyController.dmgMultiplier * 2;
            }
            else
            {
                healthPoint -= theBabyController.dmgMultiplier;
            }
        }
    }
}
