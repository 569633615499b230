using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// When the tracked monster's health drops to 0.01 or below, it explodes every active monster: each
/// one spawns an explosion, gives one point and is deactivated.
/// </summary>
public class BombShell : MonoBehaviour {

    public Text ScoreCountText;

    public GameObject go;
    public GameObject deathsplosion;

    public LevelManager theLevelManager;
    public MonsterMoveTowards theMonsterMoveTowards;
    public GameObject[] allMobs;

   

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // This check runs every frame while health stays low. Deactivated monsters drop out of the
        // tag search, so later frames find only new arrivals.
        if (theMonsterMoveTowards.healthPoint <= .01f)
        {
           
            //Karena mask shild nya bentuh list dan tag nya >1 jadi harus di array gini
            //klo nemu object yang taag nya monster
            allMobs = GameObject.FindGameObjectsWithTag("Monster");

            foreach (GameObject a in allMobs)
            {
                go = Instantiate(deathsplosion, a.transform.position, Quaternion.identity);
                //biar ketika monsternya mati, healthPoint nya borgh lagi
                if (a.activeInHierarchy)
                {
                    // Health is refilled before deactivation so a reused monster comes back at
                    // full health.
                    a.GetComponent<MonsterMoveTowards>().healthPoint = a.GetComponent<MonsterMoveTowards>().maxhealthPoint;
                }
                theLevelManager.ScoreCount += 1;
                ScoreCountText.text = "" + theLevelManager.ScoreCount;
                a.gameObject.SetActive(false);
            }
        }
    }

}
