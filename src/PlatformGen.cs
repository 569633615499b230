/*
 * Spawns enemies at fixed spawn points while fewer than an allowed number exist. Update derives
 * the cap from the LevelManager score and the BabyController's power-up flags, counts active
 * objects tagged Monster or PUx2, and calls generateMobs once when below the cap, so at most one
 * spawn happens per frame. generateMobs picks a pool index from score bands and takes an inactive
 * object from that PlatformPooling. It shows only the matching WS marker, places and scales or
 * rotates the object for that spawn point, and activates it last.
 */
using UnityEngine;

public class PlatformGen : MonoBehaviour
{
    /// <summary>
    /// After generateMobs only the marker matching the chosen spawn point is left active.
    /// </summary>
    public GameObject WS1;
    public GameObject WS2;
    public GameObject WS3;
    public GameObject WS4;
    public GameObject WS5;
    public GameObject WS6;
    public GameObject WS7;
    public GameObject WS8;

    /// <summary>
    /// Each spawn point pairs with the WS object of the same number.
    /// </summary>
    public Transform spawnPoint1;
    public Transform spawnPoint2;
    public Transform spawnPoint3;
    public Transform spawnPoint4;
    public Transform spawnPoint5;
    public Transform spawnPoint6;
    public Transform spawnPoint7;
    public Transform spawnPoint8;
    /// <summary>
    /// Recomputed every frame in Update, so values set elsewhere are overwritten.
    /// </summary>
    public int maxMobCount;
    /// <summary>
    /// Index into thePlatformPoolings; the array must hold an entry at every value the score bands
    /// can produce, up to 27.
    /// </summary>
    public int platformSelector;
    /// <summary>
    /// Ranges from 0 to 7 and picks one of the eight spawn points and WS markers.
    /// </summary>
    public int spawnNumber;

    public PlatformPooling[] thePlatformPoolings;

    public LevelManager theLevelManager;
    public BabyController theBabyController;

    /// <summary>
    /// Nothing here clears this flag; while it is false, Update spawns nothing.
    /// </summary>
    public bool startGeneratingMob;

    // Start is called before the first frame update
    void Start()
    {
        // Spawning can begin with the first Update after this.
        startGeneratingMob = true;
    }

    // Update is called once per frame
    void Update()
    {
        //determine maxmob count 
        if (theLevelManager.ScoreCount >= 6)
        {
            // The cap follows the score but stops at 6, e.g. a score of 3 allows 3 and a score of
            // 10 allows 6.
            maxMobCount = 6;
        }
        else if (theLevelManager.ScoreCount == 0) //start of game
        {
            maxMobCount = 1;
        }
        else
        {
            // Scores 1 to 5 give the score itself; a negative score gives a cap below 1, so
            // nothing spawns unless a power-up bonus below lifts it.
            maxMobCount = theLevelManager.ScoreCount;
        }

        //adjust maxmobcount due to powerups 
        if (theBabyController.doubleDmg && theBabyController.laser2)
        {
            // laser2 is checked first, so when both laser flags are set the larger bonus applies;
            // e.g. a score of 10 with doubleDmg and laser2 allows 6 + 4 = 10, and without
            // doubleDmg neither bonus applies.
            maxMobCount += 4;
        }
        else if (theBabyController.doubleDmg && theBabyController.laser1)
        {
            maxMobCount += 2;
        }

        if (startGeneratingMob)
        {
            // FindGameObjectsWithTag returns only active objects, so pooled objects that have been
            // deactivated stop counting and free a slot; both tags are searched every frame.
            if (GameObject.FindGameObjectsWithTag("Monster").Length + GameObject.FindGameObjectsWithTag("PUx2").Length < maxMobCount)
            {
                generateMobs();
            }
        }
    }

    public void generateMobs()
    {
        //choose platform
        if (theLevelManager.ScoreCount >= 100 && theLevelManager.ScoreCount <= 125)
        {
            // The int overload of Random.Range excludes its upper bound, so this gives 1 to 20 and
            // index 0 is never drawn in this band.
            platformSelector = Random.Range(1, 21); //default
        }
        else if (theLevelManager.ScoreCount >= 80 && theLevelManager.ScoreCount <= 99)
        {
            platformSelector = Random.Range(1, 21); //default
            // Draws of 15 to 20 are remapped to higher indices, so 1 to 14 keep their value here
            // while index 21 cannot come from this band.
            if (platformSelector == 15)
            {
                platformSelector = 22; //emoserag
            }
            else if (platformSelector == 16)
            {
                platformSelector = 23; //gloomfang 
            }
            else if (platformSelector == 17)
            {
                platformSelector = 27; //mad elephant
            }
            else if (platformSelector == 18)
            {
                platformSelector = 24; //robot
            }
            else if (platformSelector == 19)
            {
                platformSelector = 25; //monster truck
            }
            else if (platformSelector == 20)
            {
                platformSelector = 26; //eskimo
            }
        }
        else if (theLevelManager.ScoreCount >= 60 && theLevelManager.ScoreCount <= 79)
        {
            // Gives 0 to 15; 0 to 9 keep their value and 10 to 15 are remapped, each remapped
            // index having a 1-in-16 chance.
            platformSelector = Random.Range(0, 16); //default
            if (platformSelector == 10)
            {
                platformSelector = 21; //thera
            }
            else if (platformSelector == 11)
            {
                platformSelector = 22; //emoserag
            }
            else if (platformSelector == 12)
            {
                platformSelector = 27; //mad elephant
            }
            else if (platformSelector == 13)
            {
                platformSelector = 24; //robot
            }
            else if (platformSelector == 14)
            {
                platformSelector = 25; //monster truck
            }
            else if (platformSelector == 15)
            {
                platformSelector = 26; //eskimo
            }
        }
        else if (theLevelManager.ScoreCount >= 50 && theLevelManager.ScoreCount <= 59)
        {
            // Gives 0 to 11; 0 to 5 keep their value and 6 to 11 are remapped one-to-one to the
            // six indices below.
            platformSelector = Random.Range(0, 12); //default
            if (platformSelector == 6)
            {
                platformSelector = 21; //thera
            }
            else if (platformSelector == 7)
            {
                platformSelector = 22; //emoserag
            }
            else if (platformSelector == 8)
            {
                platformSelector = 27; //mad elephant
            }
            else if (platformSelector == 9)
            {
                platformSelector = 24; //robot
            }
            else if (platformSelector == 10)
            {
                platformSelector = 25; //monster truck
            }
            else if (platformSelector == 11)
            {
                platformSelector = 26; //eskimo
            }
        }
        else if (theLevelManager.ScoreCount >= 40 && theLevelManager.ScoreCount <= 49)
        {
            // Gives 0 to 7; 0 to 4 keep their value and 5, 6 and 7 are remapped, so for example a
            // draw of 6 spawns from pool 23.
            platformSelector = Random.Range(0, 8); //default
            if (platformSelector == 5)
            {
                platformSelector = 21; //thera
            }
            else if (platformSelector == 6)
            {
                platformSelector = 23; //gloomfang 
            }
            else if (platformSelector == 7)
            {
                platformSelector = 24; //robot
            }
        }
        else if (theLevelManager.ScoreCount >= 0 && theLevelManager.ScoreCount <= 39)
        {
            // Scores 0 to 39 always use the first pool.
            platformSelector = 0;
        }
        else
        {
            // Reached for negative scores and scores above 125; here any pool index can be drawn,
            // including those the bands remap away.
            platformSelector = Random.Range(0, thePlatformPoolings.Length);
        }

        // The returned object is still inactive and stays so until the end of this method.
        GameObject thePlatform = thePlatformPoolings[platformSelector].GetPooledPlatform();

        //choose spawn point
        spawnNumber = Random.Range(0, 8);
        // spawnNumber is drawn from 0 to 7 and picks one of eight branches; each branch turns on
        // only its own WS marker and copies its spawn point's position and rotation.
        if (spawnNumber == 0)
        {
            WS1.SetActive(true);
            WS2.SetActive(false);
            WS3.SetActive(false);
            WS4.SetActive(false);
            WS5.SetActive(false);
            WS6.SetActive(false);
            WS7.SetActive(false);
            WS8.SetActive(false);

            thePlatform.transform.position = spawnPoint1.position;
            thePlatform.transform.rotation = spawnPoint1.rotation;

            // Indices 13 and 15 skip the direction rules and get a 1.5 scale with y flipped; index
            // 21 keeps unit scale but gets a fixed angle for each spawn point.
            if (platformSelector != 13 && platformSelector != 15)
            {
                // For spawnNumber 0, 5, 6 and 7 the listed indices get x scale -1 and all others
                // 1; for spawnNumber 1 to 4 these signs are swapped.
                if (platformSelector == 2 || platformSelector == 4 || platformSelector == 6 || platformSelector == 8 || platformSelector == 10 || platformSelector == 12 || platformSelector == 17 || platformSelector == 19)
                {
                    thePlatform.transform.localScale = new Vector3(-1, 1, 1);
                }
                else if (platformSelector == 21)
                {
                    thePlatform.transform.localScale = new Vector3(1, 1, 1);
                    // Euler sets the whole rotation, overwriting the rotation just copied from
                    // spawnPoint1.
                    thePlatform.transform.rotation = Quaternion.Euler(0, 0, -90);
                }
                else
                {
                    thePlatform.transform.localScale = new Vector3(1, 1, 1);
                }
            }
            else //bigger sized mobs 
            {
                // The x sign of the 1.5 scale follows the listed-index case: -1.5 for spawnNumber
                // 0, 5, 6 and 7, 1.5 for 1 to 4, while y is always -1.5.
                thePlatform.transform.localScale = new Vector3(-1.5f, -1.5f, 1);
            }
        }
        else if (spawnNumber == 1)
        {
            WS1.SetActive(false);
            // Same steps as spawnNumber 0, but here the listed indices get x scale 1 and the rest
            // -1.
            WS2.SetActive(true);
            WS3.SetActive(false);
            WS4.SetActive(false);
            WS5.SetActive(false);
            WS6.SetActive(false);
            WS7.SetActive(false);
            WS8.SetActive(false);

            thePlatform.transform.position = spawnPoint2.position;
            thePlatform.transform.rotation = spawnPoint2.rotation;

            if (platformSelector != 13 && platformSelector != 15)
            {
                if (platformSelector == 2 || platformSelector == 4 || platformSelector == 6 || platformSelector == 8 || platformSelector == 10 || platformSelector == 12 || platformSelector == 17 || platformSelector == 19)
                {
                    thePlatform.transform.localScale = new Vector3(1, 1, 1);
                }
                else if (platformSelector == 21)
                {
                    thePlatform.transform.localScale = new Vector3(1, 1, 1);
                    thePlatform.transform.rotation = Quaternion.Euler(0, 0, -125);
                }
                else
                {
                    thePlatform.transform.localScale = new Vector3(-1, 1, 1);
                }
            }
            else //bigger sized mobs 
            {
                thePlatform.transform.localScale = new Vector3(1.5f, -1.5f, 1);
            }
        }
        else if (spawnNumber == 2)
        {
            WS1.SetActive(false);
            WS2.SetActive(false);
            WS3.SetActive(true);
            WS4.SetActive(false);
            WS5.SetActive(false);
            WS6.SetActive(false);
            WS7.SetActive(false);
            WS8.SetActive(false);
            thePlatform.transform.position = spawnPoint3.position;
            thePlatform.transform.rotation = spawnPoint3.rotation;

            if (platformSelector != 13 && platformSelector != 15)
            {
                if (platformSelector == 2 || platformSelector == 4 || platformSelector == 6 || platformSelector == 8 || platformSelector == 10 || platformSelector == 12 || platformSelector == 17 || platformSelector == 19)
                {
                    thePlatform.transform.localScale = new Vector3(1, 1, 1);
                        }
                else if (platformSelector == 21)
                {
                    thePlatform.transform.localScale = new Vector3(1, 1, 1);
                    // -180 and 180 give the same orientation around z.
                    thePlatform.transform.rotation = Quaternion.Euler(0, 0, -180);
                }
                else
                {
                    thePlatform.transform.localScale = new Vector3(-1, 1, 1);
                }
            }
            else //bigger sized mobs 
            {
                thePlatform.transform.localScale = new Vector3(1.5f, -1.5f, 1);
            }
        }
        else if (spawnNumber == 3)
        {
            WS1.SetActive(false);
            WS2.SetActive(false);
            WS3.SetActive(false);
            WS4.SetActive(true);
            WS5.SetActive(false);
            WS6.SetActive(false);
            WS7.SetActive(false);
            WS8.SetActive(false);

            thePlatform.transform.position = spawnPoint4.position;
            thePlatform.transform.rotation = spawnPoint4.rotation;

            if (platformSelector != 13 && platformSelector != 15)
            {
                if (platformSelector == 2 || platformSelector == 4 || platformSelector == 6 || platformSelector == 8 || platformSelector == 10 || platformSelector == 12 || platformSelector == 17 || platformSelector == 19)
                {
                    thePlatform.transform.localScale = new Vector3(1, 1, 1);
                }
                else if (platformSelector == 21)
                {
                    thePlatform.transform.localScale = new Vector3(1, 1, 1);
                    thePlatform.transform.rotation = Quaternion.Euler(0, 0, -215);
                }
                else
                {
                    thePlatform.transform.localScale = new Vector3(-1, 1, 1);
                }
            }
            else
            {
                thePlatform.transform.localScale = new Vector3(1.5f, -1.5f, 1);
            }
        }
        else if (spawnNumber == 4)
        {
            WS1.SetActive(false);
            WS2.SetActive(false);
            WS3.SetActive(false);
            WS4.SetActive(false);
            WS5.SetActive(true);
            WS6.SetActive(false);
            WS7.SetActive(false);
            WS8.SetActive(false);

            thePlatform.transform.position = spawnPoint5.position;
            thePlatform.transform.rotation = spawnPoint5.rotation;

            if (platformSelector != 13 && platformSelector != 15)
            {
                if (platformSelector == 2 || platformSelector == 4 || platformSelector == 6 || platformSelector == 8 || platformSelector == 10 || platformSelector == 12 || platformSelector == 17 || platformSelector == 19)
                {
                    thePlatform.transform.localScale = new Vector3(1, 1, 1);
                }
                else if (platformSelector == 21)
                {
                    thePlatform.transform.localScale = new Vector3(1, 1, 1);
                    thePlatform.transform.rotation = Quaternion.Euler(0, 0, 90);
                }
                else
                {
                    thePlatform.transform.localScale = new Vector3(-1, 1, 1);
                }
            }
            else
            {
                thePlatform.transform.localScale = new Vector3(1.5f, -1.5f, 1);
            }
        }
        else if (spawnNumber == 5)
        {
            WS1.SetActive(false);
            WS2.SetActive(false);
            WS3.SetActive(false);
            WS4.SetActive(false);
            WS5.SetActive(false);
            // From spawnNumber 5 on, the x signs return to those used for spawnNumber 0.
            WS6.SetActive(true);
            WS7.SetActive(false);
            WS8.SetActive(false);

            thePlatform.transform.position = spawnPoint6.position;
            thePlatform.transform.rotation = spawnPoint6.rotation;

            if (platformSelector != 13 && platformSelector != 15)
            {
                if (platformSelector == 2 || platformSelector == 4 || platformSelector == 6 || platformSelector == 8 || platformSelector == 10 || platformSelector == 12 || platformSelector == 17 || platformSelector == 19)
                {
                    thePlatform.transform.localScale = new Vector3(-1, 1, 1);
                }
                else if (platformSelector == 21)
                {
                    thePlatform.transform.localScale = new Vector3(1, 1, 1);
                    thePlatform.transform.rotation = Quaternion.Euler(0, 0, 45);
                }
                else
                {
                    thePlatform.transform.localScale = new Vector3(1, 1, 1);
                }
            }
            else
            {
                thePlatform.transform.localScale = new Vector3(-1.5f, -1.5f, 1);
            }
        }
        else if (spawnNumber == 6)
        {
            WS1.SetActive(false);
            WS2.SetActive(false);
            WS3.SetActive(false);
            WS4.SetActive(false);
            WS5.SetActive(false);
            WS6.SetActive(false);
            WS7.SetActive(true);
            WS8.SetActive(false);

            thePlatform.transform.position = spawnPoint7.position;
            thePlatform.transform.rotation = spawnPoint7.rotation;

            if (platformSelector != 13 && platformSelector != 15)
            {
                if (platformSelector == 2 || platformSelector == 4 || platformSelector == 6 || platformSelector == 8 || platformSelector == 10 || platformSelector == 12 || platformSelector == 17 || platformSelector == 19)
                {
                    thePlatform.transform.localScale = new Vector3(-1, 1, 1);
                }
                else if (platformSelector == 21)
                {
                    thePlatform.transform.localScale = new Vector3(1, 1, 1);
                    // For index 21 the rotation here becomes the identity, again discarding
                    // spawnPoint7's rotation.
                    thePlatform.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else
                {
                    thePlatform.transform.localScale = new Vector3(1, 1, 1);
                }
            }
            else
            {
                thePlatform.transform.localScale = new Vector3(-1.5f, -1.5f, 1);
            }
        }
        else
        {
            // The else covers spawnNumber 7, the only value left from the 0 to 7 draw.
            WS1.SetActive(false);
            WS2.SetActive(false);
            WS3.SetActive(false);
            WS4.SetActive(false);
            WS5.SetActive(false);
            WS6.SetActive(false);
            WS7.SetActive(false);
            WS8.SetActive(true);

            thePlatform.transform.position = spawnPoint8.position;
            thePlatform.transform.rotation = spawnPoint8.rotation;

            if (platformSelector != 13 && platformSelector != 15)
            {
                if (platformSelector == 2 || platformSelector == 4 || platformSelector == 6 || platformSelector == 8 || platformSelector == 10 || platformSelector == 12 || platformSelector == 17 || platformSelector == 19)
                {
                    thePlatform.transform.localScale = new Vector3(-1, 1, 1);
                }
                else if (platformSelector == 21)
                {
                    thePlatform.transform.localScale = new Vector3(1, 1, 1);
                    thePlatform.transform.rotation = Quaternion.Euler(0, 0, -45);
                }
                else
                {
                    thePlatform.transform.localScale = new Vector3(1, 1, 1);
                }
            }
            else
            {
                thePlatform.transform.localScale = new Vector3(-1.5f, -1.5f, 1);
            }
        }
        // Until this line the pool would hand out this same object again; once active,
        // GetPooledPlatform skips it and, if it is tagged Monster or PUx2, Update counts it toward
        // the cap.
        thePlatform.SetActive(true);


    }
}
