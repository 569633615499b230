/*
 * Drives the player character each frame from public flags that UI callbacks, collisions and other
 * scripts flip. These flags cover a one-of-four pose (fight, cry, stand, sleep), a five-step
 * weapon ladder that sets the damage multiplier, timed power-ups, a timed screen transform that
 * clears monsters and then doubles the score, and a slowed sleep countdown. Update runs these
 * sections in a fixed order, so one-shot requests (upDmg, downDmg, the end of the screen
 * transform) are settled before the pose chain reads its flags. GlyphPress, sleepingButton and
 * OnTriggerEnter2D only write flags or timers, apart from the OnDeath call, and Update shows the
 * result. The score lives in theLevelManager.ScoreCount.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class BabyController : MonoBehaviour {

    public float rad;
    /// <summary>
    /// deg is the stick angle from Atan2, in the range -180 to 180. deg2 shifts it to 0..360 to
    /// choose a facing. deg3 is the angle used when the body is mirrored.
    /// </summary>
    public float deg, deg2, deg3;
    public VirtualJoystick theVirtualJoyStick;
    public GameObject arms, body, head, cape, fightingBody;

    /// <summary>
    /// Pose flags. Update's chain gives fight priority, then cry, stand and sleep, and the winning
    /// branch clears the other three so only one stays set.
    /// </summary>
    public bool stand, sleep, cry, fight;
    public GameObject standingBaby, sleepingBaby, cryingBaby, fightingBaby;

    /// <summary>
    /// upDmg and downDmg are one-shot requests: Update moves the weapon one step and clears the
    /// flag in the same frame.
    /// </summary>
    public bool doubleDmg;
    public bool upDmg;
    public bool downDmg;

    /// <summary>
    /// doubleDmgCounter runs down from 0 into negatives and ends the power-up at -10, which is ten
    /// game seconds when it starts at 0.
    /// </summary>
    public float doubleDmgCounter;
    public float upDmgCounter;
    public float downDmgCounter;

    public bool leberuUp;
    /// <summary>
    /// Runs down like doubleDmgCounter and hides leberuUpObject at -0.67, about two thirds of a
    /// game second.
    /// </summary>
    public float leberuUpCounter;
    public GameObject leberuUpObject;

    public GameObject headPowerDoubleDmg, headPowerUpDmg, headPowerDownDmg;

    /// <summary>
    /// The ladder order is stunGun, fire1, fire2, laser1, laser2. The first true flag in Update's
    /// display chain picks the shown weapon object and dmgMultiplier.
    /// </summary>
    public bool fire1, fire2, laser1, laser2, stunGun;
    public GameObject Fire1, Fire2, Laser1, Laser2, StunGun;
    public float stunGunTimer;

    /// <summary>
    /// Rewritten every frame from the active tier: 1 for fire1 and stunGun, 1.2 for fire2, 1.5 for
    /// laser1, 2 for laser2.
    /// </summary>
    public float dmgMultiplier;

    public GameObject sleepButton;
    public GameObject battleButton;
    public GameObject SC1, SC2, SC3, SC4, SC5, SC6, SC7, SC8, SC9, SC10;
    /// <summary>
    /// Read only in the sleep branch. It runs from 0 down to -4, and sleepingButton jumps it ahead.
    /// </summary>
    public float sleepTimer;

    public bool startScreenXform;
    public PlatformGen thePlatformGen;
    public GameObject ScreenXform;
    /// <summary>
    /// Counts up in game seconds while startScreenXform is set. Shake starts at 5.4 and everything
    /// resets at 8.
    /// </summary>
    public float ScreenXformTimer;
    public GameObject[] allMobs;
    public LevelManager theLevelManager;

    public Text ScoreText;
    public GameObject upScoreArrow;

    /// <summary>
    /// Score target for the count-up after a screen transform.
    /// </summary>
    public int tempScorePlaceHolder;
    public bool startUpScore;
    public GameObject sleepText;
    public CameraShake theCameraShake;
   

    // Use this for initialization
    void Start()
    {
        // Start shows the standing visuals and selects fire1, but sets none of the four pose
        // flags, so the pose chain in Update runs no branch until one is set.
        sleepButton.SetActive(false);

        //ini durung damage
        dmgMultiplier = 1;

        doubleDmg = false;

        //ini agar pertama kali mainkannya pancarannya 1
        standingBaby.SetActive(true);
        sleepingBaby.SetActive(false);
        cryingBaby.SetActive(false);
        fightingBaby.SetActive(false);

        ScreenXform.SetActive(false);
        sleepText.SetActive(false);

        fire1 = true;
        fire2 = false;
        laser1 = false;
        laser2 = false;
        stunGun = false;
    }
	
	// Update is called once per frame
	void Update () {
		
        // Runs every frame of the transform. Clearing all four pose flags here means no pose
        // branch runs later in the frame, so the hidden baby objects stay hidden.
        if(startScreenXform == true)
        {
            battleButton.SetActive(false);
            standingBaby.SetActive(false);
            sleepingBaby.SetActive(false);
            cryingBaby.SetActive(false);
            fightingBaby.SetActive(false);
            sleepText.SetActive(false);
            stand = false;
            fight = false;
            sleep = false;
            cry = false;
            ScreenXformTimer += Time.deltaTime;
            thePlatformGen.startGeneratingMob = false;
            ScreenXform.SetActive(true);
           
            // FindGameObjectsWithTag returns only active objects, so each frame this picks up
            // monsters that became active since the last pass.
            allMobs = GameObject.FindGameObjectsWithTag("Monster");

            //Array ini memberi sebuah fungsi
            //yaitu ketika kita pakai screen Change, monster2 yang ada di layar di nonAktifkan dulu

            foreach(GameObject monsters in allMobs)
            {
                monsters.gameObject.SetActive(false);
            }

            // From 5.4 to 8 seconds the shake is enabled and shakeDuration is rewritten to 2 every
            // frame, so it lasts until the end step below turns it off.
            if(ScreenXformTimer >= 5.4f)
            {
                theCameraShake.enabled = true;
                theCameraShake.shakeDuration = 2f;
            }

            // End step: the standing pose, battle button and mob generation come back, and the
            // timer is reset so the next transform starts from 0.
            if(ScreenXformTimer >= 8)
            {
                ScreenXform.SetActive(false);
                theCameraShake.enabled = false;
                theCameraShake.shakeDuration = 2f;

                standingBaby.SetActive(true);
                sleepingBaby.SetActive(false);
                cryingBaby.SetActive(false);
                fightingBaby.SetActive(false);
                sleepText.SetActive(false);
                stand = true;
                fight = false;
                sleep = false;
                cry = false;
                ScreenXformTimer = 0;
                startScreenXform = false;

                battleButton.SetActive(true);
                thePlatformGen.startGeneratingMob = true;


                // The count-up below adds one point per frame rather than per second, so a gain of
                // 37 points takes 37 frames.
                tempScorePlaceHolder = theLevelManager.ScoreCount * 2;
                startUpScore = true;
            }
        }

        if (startUpScore == true)
        {
            // The score stops at the target. From 37 with a target of 74 it stops at 74; the else
            // branch then clears the arrow on the next frame.
            if (theLevelManager.ScoreCount < tempScorePlaceHolder)
            {
                theLevelManager.ScoreCount += 1;
                upScoreArrow.SetActive(true);
            }
            else if(theLevelManager.ScoreCount >= tempScorePlaceHolder)
            {
                upScoreArrow.SetActive(false);
                startUpScore = false;
            }

            // The text is only refreshed while counting up.
            ScoreText.text = "" + theLevelManager.ScoreCount;
        }

        //Double dmg power up
        if(doubleDmg == true)
        {
            doubleDmgCounter -= 1 * Time.deltaTime;

            if(doubleDmgCounter <= -10)
            {
                doubleDmgCounter = 0;
                headPowerDoubleDmg.SetActive(false);
                doubleDmg = false;
            }
        }

        
        
        
        // Moves one step up the ladder: stunGun to fire1 to fire2 to laser1 to laser2. With laser2
        // already active no branch matches and the weapon stays.
        if(upDmg == true)
        {
            // Cancelling a pending downDmg here means that if both requests arrive in one frame,
            // only the step up happens.
            downDmg = false;
            downDmgCounter = 0;
            headPowerDownDmg.SetActive(false);

            // The else-if chain lets exactly one branch fire, so a request moves only one step
            // even though each branch sets a new true flag.
            if(laser1 == true)
            {
                fire1 = false;
                fire2 = false;
                laser1 = false;
                laser2 = true;
                stunGun = false;
            }

            else if(fire2 == true)
            {
                fire1 = false;
                fire2 = false;
                laser1 = true;
                laser2 = false;
                stunGun = false;
            }

            else if (fire1 == true)
            {
                fire1 = false;
                fire2 = true;
                laser1 = false;
                laser2 = false;
                stunGun = false;
            }
            else if(stunGun == true)
            {
                // Stepping up from the stun gun also clears stunGunTimer, so its ten-second limit
                // starts fresh the next time.
                fire1 = true;
                fire2 = false;
                laser1 = false;
                laser2 = false;
                stunGun = false;
                stunGunTimer = 0;
            }

            upDmg = false; 
        }

        // Moves one step down: laser2 to laser1 to fire2 to fire1 to stunGun. With stunGun already
        // active no branch matches.
        if (downDmg == true)
        {
            upDmg = false;
            upDmgCounter = 0;
            headPowerUpDmg.SetActive(false);

            if (laser2 == true)
            {
                fire1 = false;
                fire2 = false;
                laser1 = true;
                laser2 = false;
                stunGun = false;
            }

            else if (laser1 == true)
            {
                fire1 = false;
                fire2 = true;
                laser1 = false;
                laser2 = false;
                stunGun = false;
            }

            else if (fire2 == true)
            {
                fire1 = true;
                fire2 = false;
                laser1 = false;
                laser2 = false;
                stunGun = false;
            }

            else if (fire1 == true)
            {
                // Dropping from fire1 to the stun gun also ends any active doubleDmg and hides its
                // head marker.
                fire1 = false;
                fire2 = false;
                laser1 = false;
                laser2 = false;
                stunGun = true;

                doubleDmg = false;
                doubleDmgCounter = 0;
                headPowerDoubleDmg.SetActive(false);
            }
            downDmg = false;
        }

        if(leberuUp == true)
        {
            leberuUpObject.SetActive(true);
            // deltaTime is scaled by Time.timeScale, so while sleeping at 0.4 this and the other
            // countdowns run at 40 percent of real time.
            leberuUpCounter -= 1 * Time.deltaTime;

            if(leberuUpCounter <= -.67f)
            {
                leberuUpObject.SetActive(false);
                leberuUpCounter = 0;
                leberuUp = false;
            }
        }

        // The weapon display chain runs every frame. It turns on the object for the first true
        // tier flag and turns the other four off.
        if(fire1 == true)
        {
            dmgMultiplier = 1;
            Fire1.SetActive(true);
            Fire2.SetActive(false);
            Laser1.SetActive(false);
            Laser2.SetActive(false);
            StunGun.SetActive(false);

            //Shield Status
            if(doubleDmg == false)
            {
                // The first grandchild of the weapon object mirrors doubleDmg, and this is
                // repeated for whichever weapon is shown.
                Fire1.gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                Fire1.gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            }
        }
        else if(fire2 == true)
        {
            dmgMultiplier = 1.2f;

            Fire1.SetActive(false);

            Fire2.SetActive(true);

            Laser1.SetActive(false);

            Laser2.SetActive(false);

            StunGun.SetActive(false);


            //Shield Status
            if (doubleDmg == false)
            {
                Fire2.gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                Fire2.gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            }
        }
        else if (laser1 == true)
        {
            Fire1.SetActive(false);

            Fire2.SetActive(false);

            Laser1.SetActive(true);

            Laser2.SetActive(false);

            StunGun.SetActive(false);


            dmgMultiplier = 1.5f;

            //Shield Status
            if (doubleDmg == false)
            {
                Laser1.gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                Laser1.gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            }
        }

        else if (laser2 == true)
        {
            dmgMultiplier = 2f;

            Fire1.SetActive(false);

            Fire2.SetActive(false);

            Laser1.SetActive(false);

            Laser2.SetActive(true);

            StunGun.SetActive(false);

            //Shield Status
            if (doubleDmg == false)
            {
                Laser2.gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                Laser2.gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            }
        }

        else if (stunGun == true)
        {
            dmgMultiplier = 1;

            Fire1.SetActive(false);

            Fire2.SetActive(false);

            Laser1.SetActive(false);

            Laser2.SetActive(false);

            StunGun.SetActive(true);

            // From 0 the stun gun lasts ten game seconds. Then fire1 is set, and the fire1 branch
            // shows it on the next frame.
            stunGunTimer -= 1 * Time.deltaTime;
            if (stunGunTimer <= -10)
            {
                fire1 = true;
                stunGun = false;
                stunGunTimer = 0;

            }
        }

        else
        {
           

            // Reached when no tier flag is true. It shows the Fire1 visuals but leaves the flags
            // and dmgMultiplier as they are.
            Fire1.SetActive(true);

            Fire2.SetActive(false);

            Laser1.SetActive(false);

            Laser2.SetActive(false);

            StunGun.SetActive(false);

            //Shield Status
            if (doubleDmg == false)
            {
                Fire1.gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                Fire1.gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            }
        }


        //Kalo stand yg aktif standingBaby, dll.
        //in addition kalo isnya fight gerak ke arah gw masukin joystick
        //pen ngubah antara stand dan fight aja bool nya.

        if (fight == true)
        {
            // Fight and stand both restore full speed, which undoes the 0.4 time scale the sleep
            // branch sets.
            Time.timeScale = 1f;
            sleep = false;    
            stand = false;
            cry = false;
            sleepButton.SetActive(false);
            battleButton.SetActive(true);

            standingBaby.SetActive(false);
            sleepingBaby.SetActive(false);
            cryingBaby.SetActive(false);
            fightingBaby.SetActive(true);
            sleepText.SetActive(false);

            

            // Mathf.Atan2 takes y first. A centred stick gives Atan2(0, 0) = 0, which lands in the
            // first case below with no rotation.
            rad = Mathf.Atan2(theVirtualJoyStick.Vertical(), theVirtualJoyStick.Horizontal());
            deg = rad * Mathf.Rad2Deg;

            deg2 = (deg + 180);


            // deg2 between 90 and 270 means deg is between -90 and 90, the right half. The angle
            // is used as is, with the body one sixth and the head one half, so 60 gives arms 60,
            // body 10, head 30.
            if (deg2 > 90 && deg2 < 270)
            {
                fightingBody.transform.localScale = new Vector3(1, 1, 1);
                arms.transform.rotation = Quaternion.Euler(0, 0, deg);
                cape.transform.rotation = Quaternion.Euler(0, 0, deg);
                body.transform.rotation = Quaternion.Euler(0, 0, deg / 6);
                head.transform.rotation = Quaternion.Euler(0, 0, deg / 2);
            }

            else if(deg2 <= 90 && deg2 >= 0)
            {
                // deg2 from 0 to 90 means deg is from -180 to -90, the lower left. The body is
                // mirrored and deg3 = deg + 180 brings the angle into 0..90, so -135 becomes 45.
                fightingBody.transform.localScale = new Vector3(-1, 1, 1);
                deg3 = (deg + 180);
                arms.transform.rotation = Quaternion.Euler(0, 0, deg3);
                cape.transform.rotation = Quaternion.Euler(0, 0, deg3);
                body.transform.rotation = Quaternion.Euler(0, 0, deg3 / 6);
                head.transform.rotation = Quaternion.Euler(0, 0, deg3 / 2);
            }


            else if (deg2 <= 360 && deg2 >= 270)
            {
                // deg2 from 270 to 360 means deg is from 90 to 180, the upper left. deg3 = deg -
                // 180 gives -90..0, so 135 becomes -45 and straight left (180) becomes 0.
                fightingBody.transform.localScale = new Vector3(-1, 1, 1);
                deg3 = (deg - 180);
                arms.transform.rotation = Quaternion.Euler(0, 0, deg3);
                cape.transform.rotation = Quaternion.Euler(0, 0, deg3);
                body.transform.rotation = Quaternion.Euler(0, 0, deg3 / 6);
                head.transform.rotation = Quaternion.Euler(0, 0, deg3 / 2);
            }
        }

        else if (cry == true)
        {
            // Cry hides both buttons and does not touch Time.timeScale, so it keeps whatever scale
            // was last set.
            sleep = false;
            fight = false;
            stand = false;
            sleepButton.SetActive(false);
            battleButton.SetActive(false);
            sleepText.SetActive(false);

            standingBaby.SetActive(false);
            sleepingBaby.SetActive(false);
            cryingBaby.SetActive(true);
            fightingBaby.SetActive(false);
        }

        else if (stand == true)
        {
            Time.timeScale = 1f;
            sleep = false;
            fight = false;
            cry = false;
            sleepButton.SetActive(false);
            battleButton.SetActive(true);
            sleepText.SetActive(false);

            standingBaby.SetActive(true);
            sleepingBaby.SetActive(false);
            cryingBaby.SetActive(false);
            fightingBaby.SetActive(false);
        }

        else if (sleep == true)
        {
            stand = false;
            fight = false;
            cry = false;


            standingBaby.SetActive(false);
            sleepingBaby.SetActive(true);
            cryingBaby.SetActive(false);
            fightingBaby.SetActive(false);

            sleepText.SetActive(true);
            sleepButton.SetActive(true);
            battleButton.SetActive(false);

            // Slows the whole game while sleeping. sleepTimer shrinks at 0.4 per real second, so
            // the full 0 to -4 countdown takes ten real seconds without button presses.
            Time.timeScale = .4f;
            sleepTimer -= 1f * Time.deltaTime;
            // One of SC1..SC10 is shown per 0.4-unit slice of sleepTimer, from 0 down to -4.
            if(sleepTimer >= -.4)
            {
                SC1.SetActive(true);
                SC2.SetActive(false);
                SC3.SetActive(false);
                SC4.SetActive(false);
                SC5.SetActive(false);
                SC6.SetActive(false);
                SC7.SetActive(false);
                SC8.SetActive(false);
                SC9.SetActive(false);
                SC10.SetActive(false);
            }
            else if (sleepTimer >= -.8 && sleepTimer < -.4)
            {
                SC1.SetActive(false);
                SC2.SetActive(true);
                SC3.SetActive(false);
                SC4.SetActive(false);
                SC5.SetActive(false);
                SC6.SetActive(false);
                SC7.SetActive(false);
                SC8.SetActive(false);
                SC9.SetActive(false);
                SC10.SetActive(false);
            }
            else if (sleepTimer >= -1.2 && sleepTimer < -.8)
            {
                SC1.SetActive(false);
                SC2.SetActive(false);
                SC3.SetActive(true);
                SC4.SetActive(false);
                SC5.SetActive(false);
                SC6.SetActive(false);
                SC7.SetActive(false);
                SC8.SetActive(false);
                SC9.SetActive(false);
                SC10.SetActive(false);
            }
            else if (sleepTimer >= -1.6 && sleepTimer < -1.2)
            {
                SC1.SetActive(false);
                SC2.SetActive(false);
                SC3.SetActive(false);
                SC4.SetActive(true);
                SC5.SetActive(false);
                SC6.SetActive(false);
                SC7.SetActive(false);
                SC8.SetActive(false);
                SC9.SetActive(false);
                SC10.SetActive(false);
            }
            else if (sleepTimer >= -2f && sleepTimer < -1.6)
            {
                SC1.SetActive(false);
                SC2.SetActive(false);
                SC3.SetActive(false);
                SC4.SetActive(false);
                SC5.SetActive(true);
                SC6.SetActive(false);
                SC7.SetActive(false);
                SC8.SetActive(false);
                SC9.SetActive(false);
                SC10.SetActive(false);
            }
            else if (sleepTimer >= -2.4 && sleepTimer < -2f)
            {
                SC1.SetActive(false);
                SC2.SetActive(false);
                SC3.SetActive(false);
                SC4.SetActive(false);
                SC5.SetActive(false);
                SC6.SetActive(true);
                SC7.SetActive(false);
                SC8.SetActive(false);
                SC9.SetActive(false);
                SC10.SetActive(false);
            }
            else if (sleepTimer >= -2.8 && sleepTimer < -2.4)
            {
                SC1.SetActive(false);
                SC2.SetActive(false);
                SC3.SetActive(false);
                SC4.SetActive(false);
                SC5.SetActive(false);
                SC6.SetActive(false);
                SC7.SetActive(true);
                SC8.SetActive(false);
                SC9.SetActive(false);
                SC10.SetActive(false);
            }
            else if (sleepTimer >= -3.2 && sleepTimer < -2.8)
            {
                SC1.SetActive(false);
                SC2.SetActive(false);
                SC3.SetActive(false);
                SC4.SetActive(false);
                SC5.SetActive(false);
                SC6.SetActive(false);
                SC7.SetActive(false);
                SC8.SetActive(true);
                SC9.SetActive(false);
                SC10.SetActive(false);
            }
            else if (sleepTimer >= -3.6 && sleepTimer < -3.2)
            {
                SC1.SetActive(false);
                SC2.SetActive(false);
                SC3.SetActive(false);
                SC4.SetActive(false);
                SC5.SetActive(false);
                SC6.SetActive(false);
                SC7.SetActive(false);
                SC8.SetActive(false);
                SC9.SetActive(true);
                SC10.SetActive(false);
            }
            else if (sleepTimer >= -4 && sleepTimer < -3.6)
            {
                SC1.SetActive(false);
                SC2.SetActive(false);
                SC3.SetActive(false);
                SC4.SetActive(false);
                SC5.SetActive(false);
                SC6.SetActive(false);
                SC7.SetActive(false);
                SC8.SetActive(false);
                SC9.SetActive(false);
                SC10.SetActive(true);
            }
            else
            {
                SC1.SetActive(false);
                SC2.SetActive(false);
                SC3.SetActive(false);
                SC4.SetActive(false);
                SC5.SetActive(false);
                SC6.SetActive(false);
                SC7.SetActive(false);
                SC8.SetActive(false);
                SC9.SetActive(false);
                SC10.SetActive(false);
            }

            // Leaving sleep sets stand, and the stand branch swaps the sleeping visuals for the
            // standing ones on the next frame.
            if (sleepTimer <= -4)
            {
                Time.timeScale = 1f;
                sleepTimer = 0;
                sleep = false;
                stand = true;
                fight = false;
                battleButton.SetActive(true);
            }
        }






    }

    public void sleepingButton()
    {
        // Each press skips two of the 0.4 slices, so from -1.0 (SC3) one press gives -1.8 (SC5).
        // If the value drops past -4, the sleep branch ends sleep on its next run.
        sleepTimer -= .8f;

    }

    public void GlyphPress()
    {
        // Fight outranks every other pose in Update's chain, so this takes effect on the next
        // frame even while crying or sleeping.
        stand = false;
        sleep = false;
        fight = true;
        cry = false;
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        // Contact with a Monster-tagged collider sets the cry pose and calls OnDeath at once. The
        // visual switch happens in Update.
        if (other.tag == "Monster")
        {
            stand = false;
            sleep = false;
            fight = false;
            cry = true;
            theLevelManager.OnDeath();


        }
    }
}
