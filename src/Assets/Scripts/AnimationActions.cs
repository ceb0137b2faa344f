/*
 * Loops the "Walking" clip at moveSpeed × 20 and, when moveForvard is set, pushes the object
 * forward each frame.
 */
using UnityEngine;

public class AnimationActions : MonoBehaviour
{
    public bool loopAnimation = true;
    public bool moveForvard = true;
    public float moveSpeed = 1f;
    void Start()
    {
        if(loopAnimation)
        {
            GetComponent<Animation>().wrapMode = WrapMode.Loop;
        }
        
        GetComponent<Animation>()["Walking"].speed = moveSpeed * 20;
    }

    // Update is called once per frame
    void Update()
    {
        if(moveForvard)
        {
            // Moves moveSpeed local-z units per frame, with no Time.deltaTime scaling.
            transform.Translate( new Vector3(0,0,moveSpeed));
        }
    }
}
