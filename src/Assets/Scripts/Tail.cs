/*
 * Keeps an animated follower trailing a target at a fixed distance and sets its walking animation
 * speed from how far it moved each frame. Start passes +1 to Main's SetZombiesCount and
 * DestroyTail passes -1. When the target is gone, Update calls DestroyTail, which spawns a ragdoll
 * posed to match through CopyTransformsRecurse.
 */
using UnityEngine;

public class Tail : MonoBehaviour
{
    public Transform target;
    public Transform tailCreate;
    public Transform tailExplode;
    public float targetDistance;
    public Transform ragdoll;
    private Vector3 lastPosition;
    // Start is called before the first frame update
    void Start()
    {
        if(tailCreate)
        {
            Instantiate(
                tailCreate, transform.position , Quaternion.Euler(-90f,transform.rotation.y,0));
        }

        if(GetComponent<Animation>())
        {
            GetComponent<Animation>().wrapMode = WrapMode.Loop;
        }
        lastPosition = transform.position;
        
        GameObject.Find("Main").GetComponent<Main>().SetZombiesCount(1);
    }

    // Update is called once per frame
    public void Update()
    {
        // Distance moved since the previous frame; for example, 0.05 units gives an animation
        // speed of 0.5.
        float speed = (transform.position - lastPosition).magnitude;
        lastPosition = transform.position;
        GetComponent<Animation>()["Walking"].speed = speed * 10;


        if(target)
        {
            Vector3 posCur2Target = target.position - transform.position;
            float distCur2Target = posCur2Target.magnitude;

            if(distCur2Target > targetDistance)
            {
                // Moves toward the target by the excess only: 3 units away with targetDistance 1
                // moves 2 units, ending exactly 1 away. A closer target leaves it still.
                transform.position += posCur2Target.normalized * (distCur2Target - targetDistance);
                transform.LookAt(target);
            }
        }
        else
        {
            DestroyTail(true);
        }
        
    }

    public void DestroyTail(bool withragdoll)
    {
        if(GameObject.Find("AudioManager"))
        {
            GameObject.Find("AudioManager").GetComponent<AudioManager>().ZombieDie();
        }
        GameObject.Find("Main").GetComponent<Main>().SetZombiesCount(-1);
        // Destroy takes effect after this frame, so transform still holds the pose copied below.
        Destroy(gameObject);
        
        if(withragdoll)
        {
            Transform newRagdoll = Instantiate(
            ragdoll, transform.position, transform.rotation);
            CopyTransformsRecurse (transform, newRagdoll);

        }
        else
        {
            Instantiate(
            tailExplode, transform.position, transform.rotation);
        }
        
    }

    void CopyTransformsRecurse (Transform src, Transform dst) 
    {
        dst.position = src.position;
        dst.rotation = src.rotation;
          // Pairs each ragdoll child with the same-named direct child of src. A child with no
          // match keeps its prefab pose, and its subtree is skipped.
          foreach (Transform child in dst) 
          {
            Transform curSrc =  src.Find(child.gameObject.name);
            if(curSrc)
            {
                CopyTransformsRecurse (curSrc, child);
            }
            
            
        }
    }
}
