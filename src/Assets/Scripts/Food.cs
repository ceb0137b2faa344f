/*
 * A food item that holds its height fixed and, when eaten, plays a sound, awards score and an
 * eaten count through Main, shows a floating score popup, spawns particles and destroys itself.
 * Objects tagged "grave" play a different sound and award nothing.
 */
using UnityEngine;
using UnityEngine.UI;
public class Food : MonoBehaviour
{
    public int score = 10;
    public float speedScale = 0.2f;
    public float rotationScale = 5f;

    public Transform DieParticles;
    public Transform ScoreScreen;
    public Vector3 startPos;
    
    
    // Start is called before the first frame update
    void Start()
    {
        if(GetComponent<Animation>())
        {
            // Starts the clip at a random time so several food items don't animate in step.
            GetComponent<Animation>()["Take 001"].time = Random.Range(0, GetComponent<Animation>()["Take 001"].length);
            GetComponent<Animation>().wrapMode = WrapMode.Loop;
        }
        startPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(transform.position.x, startPos.y, transform.position.z);
    }

    public void Die(bool canAddScore)
    {
        if(this.gameObject.tag == "grave")
        {
            if(GameObject.Find("AudioManager"))
            {
                GameObject.Find("AudioManager").GetComponent<AudioManager>().Poof();
            }

        }
        else
        {
            if(GameObject.Find("AudioManager"))
            {
                GameObject.Find("AudioManager").GetComponent<AudioManager>().FoodDie();
            }
            if(canAddScore)
            {
                // AddScores returns the points after Main's zombie multiplier, and the popup shows
                // that value, not the base score.
                int addScore = GameObject.Find("Main").GetComponent<Main>().AddScores(score);
                // The popup appears 2 units above the food, tilted 32 degrees on x.
                Instantiate(ScoreScreen, new Vector3(transform.position.x, transform.position.y+2, transform.position.z), Quaternion.Euler(32,0,0)).GetComponentInChildren<Text>().text = addScore.ToString();

                GameObject.Find("Main").GetComponent<Main>().SetEated(1); 
                
            }

        }
        if(DieParticles)
        {
            Instantiate(
            DieParticles, transform.position, transform.rotation);
        }

        Destroy(this.gameObject); 
        
    }
}
