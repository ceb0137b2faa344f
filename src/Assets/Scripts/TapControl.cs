using UnityEngine;

public class TapControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetHorizontalLeft()
    {
        print("Left");
    }

    public void SetHorizontalRight()
    {
        
    }
}
