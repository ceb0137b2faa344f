/*
 * Drives the player head, which turns with the joystick's horizontal axis and moves forward
 * through a CharacterController, while a chain of Tail objects follows, each targeting the one
 * before it. lastTail marks the chain's end, and AddTail appends behind it. Collisions drive the
 * game: food speeds the head up and grows the chain, a hit tail cuts the chain there, a Stoper
 * costs the last tail or ends the game, and a wall ends it.
 */
using UnityEngine;

public class Control : MonoBehaviour
{
    public float speed = 6f;
    public float rotationSpeed = 60f;
    public Transform tailPrefab;
    public int startTail = 3;
    public float tailDistance = 2f;
    private CharacterController _controller;
    public Transform lastTail;
    public Transform headExplode;
    public Joystick joystick;
    // Start is called before the first frame update
    private float startY;
    public void Start()
    {
        _controller = GetComponent<CharacterController>();
        // startY is kept so Update can pin the head to its starting height before every move.
        startY = transform.position.y;

        // The chain starts at the head itself, so the first tail follows the head.
        lastTail = transform;

        for (int i = 0; i < startTail; i++)
        {
            AddTail();
        }

        if(GetComponent<Animation>())
        {
            print(GetComponent<Animation>());
            GetComponent<Animation>().wrapMode = WrapMode.Loop;
            GetComponent<Animation>()["Take 001"].speed = speed/2;
        }        
    }
    private float horizontalVal;
    // Update is called once per frame
    public void Update()
    {
        transform.position = new Vector3(transform.position.x, startY, transform.position.z);
        
        transform.Rotate(0, rotationSpeed * Time.deltaTime * joystick.Horizontal, 0);
        // Forward motion is constant; input only changes the heading.
        _controller.Move(transform.forward * speed * Time.deltaTime);
        
    }

    

    public void AddTail()
    {
        Tail newTail;
        if(tailPrefab)
        {
            newTail = Instantiate(tailPrefab, transform.position, transform.rotation).GetComponent<Tail>();
        }
        else
        {
            newTail = GameObject.CreatePrimitive(PrimitiveType.Sphere).AddComponent<Tail>();
        }


        // Each new tail is placed tailDistance behind the current end, e.g. 2 units back along
        // that end's forward axis, and then becomes the new end.
        newTail.transform.position = lastTail.transform.position - lastTail.transform.forward * tailDistance;
        newTail.transform.rotation = transform.rotation;
        newTail.target = lastTail.transform;
        newTail.targetDistance = tailDistance;
        lastTail = newTail.transform;

    }
    public void OnControllerColliderHit(ControllerColliderHit col) 
    { 
        if(col.gameObject.GetComponent<Food>())
        {
            speed += col.gameObject.GetComponent<Food>().speedScale;
            rotationSpeed += col.gameObject.GetComponent<Food>().rotationScale;
            col.gameObject.GetComponent<Food>().Die(true);
            AddTail();

            // A grave feeds the head without spawning a replacement food.
            if(col.gameObject.tag!= "grave")
            {
                GameObject.Find("Main").GetComponent<Generator>().CreateObject("food");
            }
        }
        else if(col.gameObject.GetComponent<Tail>())
        {
            // The chain's end moves to the hit tail's target before that tail is destroyed.
            lastTail = col.gameObject.GetComponent<Tail>().target;
            col.gameObject.GetComponent<Tail>().DestroyTail(false);

        }
        else if(col.gameObject.GetComponent<Stoper>())
        {
            col.gameObject.GetComponent<Stoper>().DestroyStoper();
            Tail lastTailscript =  lastTail.GetComponent<Tail>();
            // When the end has no Tail, as when lastTail is the head itself, the Stoper ends the
            // game; otherwise the last tail is dropped and its target becomes the end.
            if(lastTail!=null && lastTailscript!=null)
            {
                lastTailscript.DestroyTail(true);
                lastTail = lastTailscript.target;
            }
            else
            {
                GameOver();
            }
        }
        else if(col.gameObject.tag=="wall")
        {
            GameOver();
        }
    }
    
    /// <summary>
    /// Saves results, spawns the explosion, switches to the side camera, and removes the interface
    /// and the head.
    /// </summary>
    public void GameOver()
    {
        if(GameObject.Find("AudioManager"))
        {
            GameObject.Find("AudioManager").GetComponent<AudioManager>().GameOver();
        }
        GameObject.Find("Main").GetComponent<Main>().SaveData();
        Instantiate(
            headExplode, transform.position, transform.rotation);
        GameObject.Find("Main").GetComponent<Main>().cameraSide.SetActive(true);
        Destroy(GameObject.FindGameObjectWithTag("interface").gameObject);
        Destroy(this.gameObject); 
        
    }
}
