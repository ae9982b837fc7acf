/*
 * Animates a car icon on a loading screen by sliding it right each frame and snapping it back to
 * startPosition once it is distance units away. Awake exposes the instance, and SetMessage sets
 * the caption.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScript : MonoBehaviour
{
    public Image carIcon;
    public Vector3 startPosition;
    bool isLoadingEnable;

    public Text msg;
    public static LoadingScript instance;

    float speed = 20f;
    float distance = 50f;
    int counter = 1;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        this.gameObject.SetActive(true);
    }
    public void SetMessage(string msg)
    {
        this.msg.text = msg;
    }
    void OnEnable()
    {
        isLoadingEnable = true;
    }
    /// <summary>
    /// At speed 20 and distance 50, one sweep takes about 2.5 seconds, after which the icon resets
    /// with full alpha.
    /// </summary>
    void Update()
    {
        if (isLoadingEnable)
        {
            Vector3 tempPosition = carIcon.rectTransform.localPosition;
            float curDistance = Vector2.Distance(startPosition, tempPosition);
            if (curDistance < distance)
            {

                float step = this.speed * Time.deltaTime;
                tempPosition.x = tempPosition.x + step;
                carIcon.rectTransform.localPosition = tempPosition;

            }
            else
            {
                counter = 1;
                carIcon.rectTransform.localPosition = startPosition;
                carIcon.color = new Color(carIcon.color.r, carIcon.color.g, carIcon.color.b, 1);


            }
        }
    }
    void OnDisable()
    {
        isLoadingEnable = false;
    }
	
}
