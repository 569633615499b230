using UnityEngine;

/// <summary>
/// Removes a spawned explosion after 1.4 seconds and plays its sound unless the player muted sound
/// in settings.
/// </summary>
public class DestroySplosion : MonoBehaviour {

    public GameObject myself;
    public GameObject ExplosionSound;


	// Use this for initialization
	void Start () {


        // Only when the mute preference is set does SoundSettings count. Otherwise sound always
        // plays.
        if (PlayerPrefs.GetInt("SettingSoundtoZero") == 1)
        {
            if (PlayerPrefs.GetInt("SoundSettings") == 0)
            {
                ExplosionSound.SetActive(false);
            }
            else
            {
                ExplosionSound.SetActive(true);
            }
        }
        else
        {

            ExplosionSound.SetActive(true);

        }
      

        //jadi ini mati sendiri 1,4 detik
        Destroy(myself, 1.4f);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
