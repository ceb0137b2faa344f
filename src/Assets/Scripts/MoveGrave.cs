using UnityEngine;

public class MoveGrave : MonoBehaviour
{
    public float moveSpeed = 0.1f;
    public float hideHeight = -2f;
    public bool hidden;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(gameObject.transform.position.y > hideHeight && !hidden)
         {
            gameObject.transform.Translate(gameObject.transform.up * moveSpeed * Time.deltaTime);
         }
    }

    void HideGrave()
    {
        hidden = true;
    }
}
