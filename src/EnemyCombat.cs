/*
 * Runs a simple melee enemy in physics steps. It chases the player while the player's x/z position
 * lies inside the moveArea bounds. Otherwise it wanders between random points in those bounds,
 * pausing one to four seconds at each. When the DetectPlayer hit box reports the player, it starts
 * a timed attack. Damage is gated by a one-second invulnerability window. At zero health the enemy
 * reports to FightEnemies and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class EnemyCombat : MonoBehaviour
{
    public Transform weapon;
    public Transform player;
    public DetectPlayer hitBox;
    public PlayerCombat playerCombat;
    public Collider moveArea;
    public Rigidbody enemyRb;
    public Animator anim;

    public int attackDamage;
    public float attackSpeed;
    public float attackDelay;
    public float movementSpeed;
    public int maxHealth;

    private bool isAttacking;
    private bool isWaiting;
    private Vector3 moveToPos;

    private int health;
    private bool canBeHurt;

    // Start is called before the first frame update
    void Start()
    {
        isAttacking = false;
        health = maxHealth;
        canBeHurt = true;
        isWaiting = true;
        // isWaiting starts true so the enemy stands still until the first random target has been
        // chosen.
        StartCoroutine(chooseNewPosition());
        playerCombat = PlayerCombat.getInstance();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        move();
        if (anim)
        {
            // The animator flag is cleared every physics step and only set again when an attack
            // starts, so it stays true for at most the step in which an attack begins.
            anim.SetBool("isAttacking", false);
        }

        if (hitBox.playerInRange && !isAttacking)
        {
            StartCoroutine(Attack());
        }
    }

    private void move()
    {
        if (inMoveAreaRange(player.position))
        {
            moveToPlayer();
        } else
        {
            randomMove();
        }
    }

    private bool inMoveAreaRange(Vector3 pos) 
    {
        //determine if position is inside collider
        Bounds b = moveArea.bounds;
        // Only x and z are tested, so the player counts as inside at any height above or below the
        // area.
        if(pos.x <= b.max.x && pos.x >= b.min.x && pos.z <= b.max.z && pos.z >= b.min.z)
        {
            return true;
        }
        return false;
    }

    private void moveToPlayer()
    {
        moveTowardPosition(player.position);
    }

    public float minDistanceFromPlayer = 4f;

    private void randomMove()
    {
        if (isWaiting)
        {
            return;
        }
        // The wander target shares the stop distance used for the player: within
        // minDistanceFromPlayer of the target counts as arrived, which starts a new wait.
        Vector3 distToPos = moveToPos - transform.position;

        //if we reached move target, wait at position for a few seconds
        //else keep moving towards target
        if (distToPos.magnitude <= minDistanceFromPlayer)
        {
            if (anim)
            {
                anim.SetFloat("walkingSpeed", 0f);
            }
            isWaiting = true;
            StartCoroutine(chooseNewPosition());
        } else
        {
            moveTowardPosition(moveToPos);
        }
    }

    private void moveTowardPosition(Vector3 pos)
    {
        Vector3 dist = pos - transform.position;
        Vector3 pointAt = Vector3.Normalize(dist);
        // Yaw comes from atan(x/z), which only covers -90 to 90 degrees, so a 180 degree turn is
        // added when the target lies in -z. Example: direction (0.707, 0, -0.707) gives atan(-1) =
        // -45, plus 180 = 135 degrees.
        float theta = Mathf.Atan(pointAt.x / pointAt.z) * Mathf.Rad2Deg;

        //if moving in -z direction, adjust rotation
        if (dist.z < 0)
        {
            theta += 180;
        }

        transform.rotation = Quaternion.Euler(0, theta, 0);
        // The enemy always turns to face the target but only moves while it is farther than
        // minDistanceFromPlayer away.
        if (dist.magnitude > minDistanceFromPlayer)
        {
            if (anim)
            {
                anim.SetFloat("walkingSpeed", 2f);
            }
            Vector3 flatPointAt = new Vector3(pointAt.x, 0.0f, pointAt.z);
            // Movement is flattened to the x/z plane and scaled by Time.deltaTime.
            enemyRb.MovePosition(transform.position + flatPointAt * movementSpeed * Time.deltaTime);
        } else
        {
            if (anim)
            {
                anim.SetFloat("walkingSpeed", 0f);
            }
        }
    }

    //waits a few seconds, then picks a random position inside the move area
    private IEnumerator chooseNewPosition()
    {
        // The integer overload of Random.Range excludes the upper bound, so the wait is 1 to 4
        // whole seconds.
        int wait = Random.Range(1, 5); //select seconds to wait
        
        yield return new WaitForSeconds(wait);
        // The target keeps the enemy's current height and picks x and z uniformly inside the move
        // area bounds.
        moveToPos = new Vector3(Random.Range(moveArea.bounds.min.x, moveArea.bounds.max.x), transform.position.y, Random.Range(moveArea.bounds.min.z, moveArea.bounds.max.z));
        isWaiting = false;
    }

    public void Damage(int amount, string tag)
    {
        if (canBeHurt)
        {
            health -= amount;
            canBeHurt = false;
            // Further hits are ignored for one second, so even a hit box that touches every frame
            // deals damage at most once a second.
            StartCoroutine(invulnerable());

            // Checked only for a hit that did damage, so a second call after death kills nothing.
            if (health <= 0)
            {
                KillEnemy();
                if(name == "Cuddles")
                {
                    MesgBox.getInstance().openMessage(23);

                }
            }
        }
    }

    public int getHealth()
    {
        return health;
    }

    private IEnumerator invulnerable()
    {
        yield return new WaitForSeconds(1);
        canBeHurt = true;
    }

    private IEnumerator Attack()
    {
        isAttacking = true;
        if (anim)
        {
            anim.SetBool("isAttacking", true);
        }
        // Damage is dealt only if the player is still in range when the charge-up ends. Leaving
        // during charge-up dodges the hit, but the full attackDelay cooldown still runs.
        yield return new WaitForSeconds(attackSpeed); // Charge up phase
        if (hitBox.playerInRange)
        {
            playerCombat.Damage(attackDamage, tag);
        }
        yield return new WaitForSeconds(attackDelay);
        isAttacking = false;
    }

    public void KillEnemy()
    {
        // Decrements the objective's count only when a FightEnemies instance exists, so enemies
        // outside that objective die without touching any count.
        if (FightEnemies.getInstance())
        {
            FightEnemies.handleEnemyCount();
        }
        Destroy(gameObject);
    }
}
