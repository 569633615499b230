using UnityEngine;

/// <summary>
/// Shakes the camera while it is enabled and shakeDuration lasts. BabyController turns it on near
/// the end of the screen transform.
/// </summary>
public class CameraShake : MonoBehaviour {

    public float shakeDuration;
    public float shakeAmount = .1f;

    // LateUpdate, so the offset goes on top of where CameraController placed the camera this frame.
    void LateUpdate()
    {
        if (shakeDuration > 0)
        {
            transform.position = transform.position + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
            shakeDuration -= Time.deltaTime;
        }
    }
}
