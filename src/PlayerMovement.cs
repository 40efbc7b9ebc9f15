using UnityEngine;

/// <summary>
/// Player walking, jump pad push, score and xp; starts at the game manager's last checkpoint.
/// </summary>
public class PlayerMovement : MonoBehaviour
{   //variables
    public bool canMove = true;
    public float speed = 10f;
    public float jumpForce = 20f;
    public GameObject e;//"E" prompt shown by shops and keycard doors
    public float score;
    public float xp;
    public JumpPad jumpPad;
    public Rigidbody rb;

    void Start()
    {   // The game manager is kept across restarts, so this is the last checkpoint reached.
        transform.position = GameObject.FindWithTag("gm").GetComponent<GameManager>().lastCheckPointPos;
    }

    void Update()
    {
        if(canMove == true)
        {
            transform.position = transform.position + (transform.forward * Input.GetAxis("Vertical") + transform.right * Input.GetAxis("Horizontal")) * speed * Time.deltaTime;
        }
        if(jumpPad != null && jumpPad.jump == true)//while standing on the jump pad
        {
            rb.AddForce(Vector3.up * jumpForce);//push player up
        }
    }
}
