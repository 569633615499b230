/*
 * Runs an on-screen joystick. A press shows the knob and background and hides the glyphs, a drag
 * turns the pointer position into inputVector, and a release hides them again and zeroes the
 * input. Each event also sets the shared BabyController's state flags: fight while touched, stand
 * when released. Horizontal and Vertical return the stored input, or the input axes when a
 * component is zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VirtualJoystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    public CameraController theCameraController;

    public Image bgImg;
    public Image joystickImg;

    private Vector3 inputVector;

    public BabyController theBabyController;

    public GameObject Glyphs;
    public GameObject holdText;
    public GameObject slideText;

    // Start is called before the first frame update
    void Start()
    {
        // Alpha 0 hides both images without deactivating them.
        joystickImg.color = new Color32(255, 255, 255, 0);
        bgImg.color = new Color32(255, 255, 255, 0);
        Glyphs.SetActive(true);

        inputVector = Vector3.zero;

        joystickImg.rectTransform.anchoredPosition = Vector3.zero;

        theBabyController.fight = false;
        theBabyController.sleep = false;
        theBabyController.cry = false;
        theBabyController.stand = true;
    }
    public virtual void OnPointerDown(PointerEventData ped)
    {
        holdText.SetActive(false);

        // GetInt returns 0 for an unset key, so only the first press ever shows the slide hint and
        // marks the tutorial done.
        if (PlayerPrefs.GetInt("TutorialComplete") == 0)
        {
            slideText.SetActive(true);
            PlayerPrefs.SetInt("TutorialComplete", 1);
        }
        else
        {
            slideText.SetActive(false);
        }

        joystickImg.color = new Color32(255, 255, 255, 255);
        bgImg.color = new Color32(255, 255, 255, 255);
        Glyphs.SetActive(false);

        // Handling the press as a drag moves the knob to the touch at once instead of waiting for
        // the first movement.
        OnDrag(ped);

        theBabyController.fight = true;
        theBabyController.sleep = false;
        theBabyController.cry = false;
        theBabyController.stand = false;
    }
    public virtual void OnPointerUp(PointerEventData ped)
    {
        slideText.SetActive(false);

        joystickImg.color = new Color32(255, 255, 255, 0);
        bgImg.color = new Color32(255, 255, 255, 0);
        Glyphs.SetActive(true);

        inputVector = Vector3.zero;

        joystickImg.rectTransform.anchoredPosition = Vector3.zero;

        theBabyController.fight = false;
        theBabyController.sleep = false;
        theBabyController.cry = false;
        theBabyController.stand = true;
    }
    public virtual void OnDrag(PointerEventData ped)
    {
        Vector2 pos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform, ped.position, ped.pressEventCamera, out pos))
        {
            // Turns the local point into a fraction of the background size, measured from the
            // rect's pivot. With a 300-wide background, a point 150 right gives 0.5, then 1 after
            // doubling; a point 300 right gives 2, which the next line clamps to length 1.
            pos.x = (pos.x / bgImg.rectTransform.sizeDelta.x);
            pos.y = (pos.y / bgImg.rectTransform.sizeDelta.y);

            inputVector = new Vector3(pos.x * 2, 0, pos.y * 2);
            inputVector = (inputVector.magnitude > 1.0f) ? inputVector.normalized : inputVector;

            // The knob moves at most a third of the background size from its anchor, e.g. 100
            // pixels for a 300-wide background at full input.
            joystickImg.rectTransform.anchoredPosition = new Vector3(inputVector.x * (bgImg.rectTransform.sizeDelta.x / 3), inputVector.z * (bgImg.rectTransform.sizeDelta.y / 3));
        }

        theBabyController.fight = true;
        theBabyController.sleep = false;
        theBabyController.cry = false;
        theBabyController.stand = false;
    }

    public float Horizontal()
    {
        // A component of exactly zero, including after release, falls back to the input axis.
        if (inputVector.x != 0)
        {
            return inputVector.x;
        }
        else
        {
            return Input.GetAxis("Horizontal");
        }
    }

    public float Vertical()
    {
        if (inputVector.z != 0)
        {
            return inputVector.z;
        }
        else
        {
            return Input.GetAxis("Vertical");
        }
    }
}
