using UnityEngine;

/// <summary>
/// Holds the score, and keeps the best one when the baby dies.
/// </summary>
public class LevelManager : MonoBehaviour {

    public int ScoreCount;

    // BabyController calls this when a monster touches the baby. GooglePlay reports BestScore at
    // the next start, so it is only ever raised.
    public void OnDeath()
    {
        if (ScoreCount > PlayerPrefs.GetInt("BestScore"))
        {
            PlayerPrefs.SetInt("BestScore", ScoreCount);
        }
    }
}
