/*
 * Removes a ragdoll three seconds after it appears, playing a blood sound and spawning tailExplode
 * at its lower-back bone.
 */
using UnityEngine;

public class tailRagdollControll : MonoBehaviour
{
    public Transform tailExplode;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("DestroyRagdoll", 3f);
        
    }

    private void DestroyRagdoll()
    {
        if(GameObject.Find("AudioManager"))
        {
            GameObject.Find("AudioManager").GetComponent<AudioManager>().Blood();
        }
        Destroy(gameObject);
        // The bone position can still be read after Destroy, because the object is only removed at
        // the end of the frame.
        Instantiate(
            tailExplode, transform.Find("Scene_Root/Main__Hips_/LowerBack").position, Quaternion.Euler(0,0,0)       );
        
    }
}
