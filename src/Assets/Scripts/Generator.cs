/*
 * Spawns food at random positions inside zone and, every stoperStart foods, a Stoper as well. zone
 * is read as an x range from w to x and a z range from y to z.
 */
using UnityEngine;

public class Generator : MonoBehaviour
{
    // Start is called before the first frame update
    public int foodCount  = 1;
    public int stoperStart= 5;
    public Transform[] Foods; 
    public Transform[] stopers;
    public Vector4 zone;
    private int curStoperCount;
    private int foodHave;
    void Start()
    {
        curStoperCount = stoperStart;
        for(int i = 0; i < foodCount; i++)
        {
            CreateObject("food");
        }
        
    }
    

    public void CreateObject(string type, bool random = true, int num = 1)
    {
        int index = num;

        // When random is false, num picks the prefab index directly.
        if(random)
        {
           index = Random.Range(0, Foods.Length); 
        } 

        if(type == "food")
        {
            Instantiate(Foods[index], new Vector3(Random.Range(zone.w, zone.x),0, Random.Range(zone.y, zone.z)), Quaternion.Euler(0,Random.Range(0f,360f),0)); 

            // foodHave counts the foods spawned before this one; with stoperStart 5, a Stoper
            // comes with the 6th food, then the 11th, and so on.
            if(foodHave == curStoperCount)
            {
                CreateStoper();
                curStoperCount += stoperStart;
            }

            foodHave++;
        }
        
    }
    public void CreateStoper()
    {
        int index = Random.Range(0, stopers.Length); 
        Instantiate(stopers[index], new Vector3(Random.Range(zone.w, zone.x),0, Random.Range(zone.y, zone.z)), Quaternion.Euler(0,Random.Range(0f,360f),0));
    }
    
}
