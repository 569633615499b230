/*
 * Moves a power-up toward a target object each frame. When it touches the player, it switches on
 * an effect in the shared BabyController, chosen by this object's own tag, and deactivates itself.
 * When a collider tagged "Original Power 2" hits it instead, it spawns a deathsplosion copy at its
 * position and deactivates. The two trigger checks run independently.
 */
using UnityEngine;

public class PUController : MonoBehaviour
{
    public BabyController theBabyController;

    public GameObject target;
    public GameObject go;
    public GameObject deathsplosion;

    public float speed;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by frame time makes speed a per-second rate; for example speed 2 at a 0.02 s
        // frame gives a 0.04 unit step, and MoveTowards never passes the target's position.
        float step = speed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, target.transform.position, step);
    }



    public void OnTriggerEnter2D(Collider2D other)
    {
        // A player touch with a tag not listed below changes nothing, and the object stays active.
        if (other.tag == "Player")
        {
            if (tag == "PUx2")
            {
                theBabyController.doubleDmg = true;
                theBabyController.leberuUp = true;
                theBabyController.doubleDmgCounter = 0;
                theBabyController.headPowerDoubleDmg.SetActive(true);
                gameObject.SetActive(false);
            }
            else if (tag == "PUupDmg")
            {
                theBabyController.upDmg = true;
                theBabyController.leberuUp = true;
                theBabyController.upDmgCounter = 0;
                theBabyController.headPowerUpDmg.SetActive(true);
                gameObject.SetActive(false);
            }
            else if (tag == "PUdownDmg")
            {
                theBabyController.downDmg = true;
                theBabyController.leberuUp = true;
                theBabyController.downDmgCounter = 0;
                theBabyController.headPowerDownDmg.SetActive(true);
                gameObject.SetActive(false);
            }
            else if (tag == "PUsleep")
            {
                // Unlike the other branches, this one does not set leberuUp.
                theBabyController.stand = false;
                theBabyController.fight = false;
                theBabyController.sleep = true;
                gameObject.SetActive(false);
            }
            else if (tag == "PUscreenXform")
            {
                theBabyController.startScreenXform = true;
                theBabyController.leberuUp = true;
                gameObject.SetActive(false);
            }
        }

        if (other.tag == "Original Power 2")
        {
            // go holds only the most recently spawned copy and is overwritten on each hit.
            go = Instantiate(deathsplosion, transform.position, Quaternion.identity);
            go.transform.position = transform.position;
            gameObject.SetActive(false);
        }
    }

}
