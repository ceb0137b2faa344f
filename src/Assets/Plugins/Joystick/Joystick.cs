using UnityEngine;

public class Joystick : MonoBehaviour
{
    // How far, in pixels, the handle goes from the joystick's screen position.
    public float handleRange = 100f;

    public float Horizontal
    {
        get
        {
            if(!Input.GetMouseButton(0))
            {
                return 0;
            }
            Vector3 offset = (Input.mousePosition - transform.position) / handleRange;
            offset.z = 0;
            // The clamp works on the whole length with z dropped, not per axis. (60, 80)/100 keeps
            // x at 0.6.
            if(offset.magnitude > 1)
            {
                offset = offset.normalized;
            }
            return offset.x;
        }
    }
}
