/*
 * Picks one of three CanvasScaler scale factors from the screen width at start; a width outside
 * all three bands leaves the scaler's own factor as set in the scene.
 */
using UnityEngine;

public class CanvasResizer : MonoBehaviour
{
    public float scaleFactor_1920 = 1f;
    public float scaleFactor_1280 = 0.8f;
    public float scaleFactor_800 = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        float resWidth = Screen.width;
        // On Android the display's current resolution width is used instead of Screen.width.
        if(Application.platform == RuntimePlatform.Android)
        {
            resWidth = Screen.currentResolution.width;
        }

        // E.g. a width of 1280 falls in the middle band and gets scaleFactor_1280, 0.8 by default.
        if(resWidth>700 && resWidth<900)
        {
            GetComponent<UnityEngine.UI.CanvasScaler>().scaleFactor = scaleFactor_800;
        }
        else if(resWidth>1200 && resWidth<1300)
        {
            GetComponent<UnityEngine.UI.CanvasScaler>().scaleFactor = scaleFactor_1280;
        }
        else if(resWidth>1800 && resWidth<2000)
        {
            GetComponent<UnityEngine.UI.CanvasScaler>().scaleFactor = scaleFactor_1920;
        }
        
    }
}
