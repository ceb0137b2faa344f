using UnityEngine;

public class Stoper : MonoBehaviour
{
    public Transform DieParticles;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void DestroyStoper()
    {
        if(DieParticles)
        {
            Instantiate(
            DieParticles, transform.position, transform.rotation);
        }
        Destroy(gameObject);
        if(GameObject.Find("AudioManager"))
        {
            GameObject.Find("AudioManager").GetComponent<AudioManager>().BombSound();
        }
    }
}
