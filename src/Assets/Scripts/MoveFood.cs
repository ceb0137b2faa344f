/*
 * Food that walks forward through a CharacterController and, every few seconds, picks a random
 * heading that it turns toward gradually. A wall turns it to face along the wall's normal, away
 * from the wall. Touching a Stoper destroys the Stoper, spawns a replacement food and removes this
 * food without awarding score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveFood : MonoBehaviour
{
    // Start is called before the first frame update
    public float speed = 1f;
    public float minTimeRedirect = 1f;
    public float maxTimeRedirect = 5f;
    public float rotationDamping = 0.5f;
    private Vector3 randomDirection;
    private CharacterController _controller;
    void Start()
    {
        _controller = GetComponent<CharacterController>();
        StartCoroutine(WaitRedirect());
        GetComponent<Animation>()["Take 001"].speed = speed;
    }

    // Update is called once per frame
    void Update()
    {
       
        _controller.Move(transform.forward * speed * Time.deltaTime);
        // Slerp by a fraction of deltaTime × rotationDamping each frame eases toward the target
        // heading rather than turning at a fixed rate.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(randomDirection), Time.deltaTime * rotationDamping);
    }

    /// <summary>
    /// WaitRedirect and Redirect restart each other, giving a new heading after a random 1 to 5
    /// seconds by default.
    /// </summary>
    IEnumerator WaitRedirect()
    {
        float timeRedirect =  Random.Range(minTimeRedirect, maxTimeRedirect);
        yield return new WaitForSeconds(timeRedirect);
        Redirect();
    }

    private void Redirect()
    {
        randomDirection = new Vector3(0, Random.Range(0,360), 0);
        StartCoroutine(WaitRedirect());
    }
    public void OnControllerColliderHit(ControllerColliderHit col) 
    { 
        if(col.gameObject.tag=="wall")
        {

            
            Vector3 wallNormal = new Vector3(col.normal.x, 0, col.normal.z);
            print(wallNormal);
            transform.forward = Vector3.Normalize(wallNormal);

        }

        if(col.gameObject.GetComponent<Stoper>())
        {
            col.gameObject.GetComponent<Stoper>().DestroyStoper();
            GameObject.Find("Main").GetComponent<Generator>().CreateObject("food");
            GetComponent<Food>().Die(false);
        }
    }
}
