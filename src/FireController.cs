using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds score references only and has no behaviour of its own.
/// </summary>
public class FireController : MonoBehaviour {

    public LevelManager theLevelManager;
    public Text ScoreCountText;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
