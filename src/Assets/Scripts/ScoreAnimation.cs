/*
 * A floating score popup that grows from zero to its prefab scale, drifts upward and fades, then
 * destroys itself after 5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScoreAnimation : MonoBehaviour
{
    // Start is called before the first frame update
    public float scaleAccel = 0.001f;
    public float moveSpeed = 0.1f;
    public float alphaSpeed = 0.1f;
    private Vector3 startScale;

    void Start()
    {
        startScale = transform.localScale;
        transform.localScale = new Vector3(0,0,0);
        Invoke("DestroyScore", 5.0f);
    }

    // Update is called once per frame
    void Update(){
        if(transform.localScale.x < startScale.x)
        {
            // Growth is scaleAccel per frame, so the final step can overshoot the start scale by
            // up to that amount.
            transform.localScale = new Vector3(transform.localScale.x + scaleAccel,transform.localScale.y + scaleAccel,transform.localScale.z + scaleAccel);
        }
        transform.position += transform.up * Time.deltaTime * moveSpeed;
        Color c = gameObject.GetComponentInChildren<Text>().color;
        // Alpha drops by alphaSpeed per frame, so with 0.1 a text at full alpha is invisible after
        // ten frames.
        c.a-=alphaSpeed;
        gameObject.GetComponentInChildren<Text>().color = c;
        
    }

    void DestroyScore()
    {
        Destroy(gameObject); 
    }
}
