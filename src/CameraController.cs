/*
 * Keeps the camera following babyJoy, zooms with the baby's pose flags, and fades in rain or snow
 * once the score reaches 100. Start picks the weather and fixes the follow offsets. Update then
 * reads theLevelManager.ScoreCount and the fight, stand and sleep flags of theBabyController each
 * frame.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

    public LevelManager theLevelManager;
    public BabyController theBabyController;
    public Camera camera;
    public float zoomSpeed;
    public float scroll;

    public float mul;
    public float offsetX;
    public float offsetZ;
    public float offset;

    public VirtualJoystick theVirtualJoyStick;
    public GameObject babyJoy;

    public bool fightBegin, standBegin;

    public GameObject rain, snow;
    /// <summary>
    /// 0 selects rain and 1 selects snow. Random.Range with int bounds excludes the upper bound, so
    /// 2 never occurs.
    /// </summary>
    public int weatherChance;
    public float PreweatherXsition;
    /// <summary>
    /// Fade alpha, from 0 to 255, that grows by PreweatherXsition per second.
    /// </summary>
    public float weatherXsition;
    public GameObject Obfuscate;
    public bool RainCheck;

    // Use this for initialization
    void Start()
    {
        RainCheck = false;
        Obfuscate.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 0);
        Obfuscate.SetActive(false);


        weatherChance = Random.Range(0, 2);
        rain.SetActive(false);
        snow.SetActive(false);

        standBegin = true;
        fightBegin = false;

        // This first placement uses the inspector offsets. The offsets are then replaced by the
        // camera's distance from the baby, so later frames use those.
        transform.position = new Vector3((babyJoy.transform.position.x * mul) + offsetX, (babyJoy.transform.position.y * mul) + offsetZ, -10);
        offsetX = transform.position.x - theBabyController.transform.position.x;
        offsetZ = transform.position.y - theBabyController.transform.position.y;

    }

    // Update is called once per frame
    void Update()
    {
         //Weather Area
            if (theLevelManager.ScoreCount >= 100)
            {
                if(weatherChance == 0)
                {
                    rain.SetActive(true);
                }
                else
                {
                
                snow.SetActive(true);
                }
            
            // Alphas are written only while the value is below 254 at the start of a frame.
            // Starting at 250 with a step of 10, this frame caps it at 255 and writes 255, and the
            // next frame stops writing, so the last alpha is at least 254.
            if (weatherXsition < 254)
                {
                    weatherXsition = Mathf.Min(weatherXsition + PreweatherXsition * Time.deltaTime, 255);
                    RainCheck = true;

                }
                else if(weatherXsition >= 254)
                {
                RainCheck = false;

                }

                if (RainCheck == true)
                {
                    if(weatherChance == 0)
                {
                        rain.GetComponent<SpriteRenderer>().color = new Color32(0, 0, 0, (byte)weatherXsition);
                    
                }
                else
                {
                        snow.GetComponent<SpriteRenderer>().color = new Color32(0, 0, 0, (byte)weatherXsition);

                }
                   
                    Obfuscate.SetActive(true);
                    
                    Obfuscate.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, (byte)weatherXsition);
                }

            }
            //End of Weather Area


        transform.position = new Vector3((babyJoy.transform.position.x * mul) + offsetX, (babyJoy.transform.position.y * mul) + offsetZ, -10);


        // Fight shrinks the view by 0.2 per second while it is at least 4.8, so from 5 it stops
        // just below 4.8 after about one second.
        if (theBabyController.fight == true)
        {
            if(camera.orthographicSize >= 4.8)
            {
                camera.orthographicSize -= .2f * Time.deltaTime;
            }

        }
        else if(theBabyController.stand == true)
        {
            // Stand grows the view only until it passes 4.8, so it settles just above 4.8 rather
            // than back at 5.
            if(camera.orthographicSize <= 4.8)
            {
                camera.orthographicSize += .2f * Time.deltaTime;
            }

        }
        else if (theBabyController.sleep == true)
        {
            // Sleep snaps straight to 5. Cry matches none of these branches and leaves the size
            // unchanged.
            camera.orthographicSize = 5;
        }
    }
}
