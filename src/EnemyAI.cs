/*
 * Sends a NavMeshAgent toward playerTransform's position on every frame in which canMove is true
 * and standGround is false. Other scripts stop or redirect it by changing those flags or that
 * transform.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

[RequireComponent(typeof(NavMeshAgent))]
public class EnemyAI : MonoBehaviour
{
    NavMeshAgent agent;
    Rigidbody rb;
    public GameObject bullet;
    public Transform firePoint;
    public Transform playerTransform;
    public float attackDistance = 10f;
    public float movSpeed = 4f;
    public Animator animator;
    public bool isMoving;
    public bool canMove;
    public bool standGround;
    public string movAnim;
    public Vector3 target;

    void Start()//sets variables
    {
        playerTransform = GameObject.FindWithTag("Player").GetComponent<Transform>();
        agent = GetComponent<NavMeshAgent>();
        // The agent halts once it is within attackDistance of its destination, so with the default
        // 10 it stops 10 units short.
        agent.stoppingDistance = attackDistance;
    }

    void Update()
    {//follows the player when allowed to move
        if(canMove == true && standGround == false)
        {
            agent.destination = playerTransform.position;//sets enemy's target to move to player's position
        }
    }
}
