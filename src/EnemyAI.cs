/*
 * Drives an enemy each frame: sphere checks against playerMask test the sight and attack ranges,
 * and a ray toward the player sets line of sight. The enemy then either stops, faces the player
 * and shoots, or paths toward the player on the NavMesh. Both actions do nothing once the player
 * is dead, and the animator's shooting flag tracks which one ran.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyAI : MonoBehaviour
{
    public NavMeshAgent agent;
    public Transform player;
    public LayerMask playerMask;
    public float sightRange, attackRange;
    public bool playerInSightRange, playerInAttackRange, playerLineOfSight;
    public bool lookAtTarget = true;
    private RaycastHit hit;
    private Animator animator;
    private void Awake()
    {
        player = GameObject.Find("Player").transform;
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
    }
    // Update is called once per frame
    void Update()
    {
        playerInSightRange = Physics.CheckSphere(transform.position, sightRange, playerMask);
        playerInAttackRange = Physics.CheckSphere(transform.position, attackRange, playerMask);
        // The ray starts 0.75 units above the enemy's pivot, and its length is attackRange
        // truncated to an int, so 7.9 becomes 7; if the ray hits nothing, playerLineOfSight keeps
        // its value from the last hit.
        if (Physics.Raycast(new Ray(transform.position + Vector3.up*0.75f, new Vector3(player.position.x - transform.position.x, player.position.y - transform.position.y, player.position.z - transform.position.z)), out hit, (int)attackRange))
        {
            if (hit.collider.CompareTag("enviroment"))
            {
                playerLineOfSight = false;
            }
            else
            {
                playerLineOfSight = true;
            }
        }
        if(playerInAttackRange && playerLineOfSight==true)
        {
            AttackPlayer();
        }
        else
        {
            ChasePlayer();
        }
    }
    void ChasePlayer()
    {
        if (!player.GetComponent<PlayerResources>().isDead)
        {
            agent.SetDestination(player.position);
            animator.SetBool("shooting", false);
        }
    }
    void AttackPlayer()
    {
        if (!player.GetComponent<PlayerResources>().isDead)
        {
            // Setting the destination to the current position halts the agent while it shoots.
            agent.SetDestination(transform.position);
            if (lookAtTarget) {
                transform.LookAt(player);
            }
            gameObject.GetComponentInChildren<Enemy_Weapon>().Shoot();
            animator.SetBool("shooting", true);
        }

    }
}
