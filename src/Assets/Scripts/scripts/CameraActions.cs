using UnityEngine;

public class CameraActions : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Application.targetFrameRate = 60;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate( new Vector3(0,0,0.05f));
    }
}
