/*
 * Player attacks, damage, healing and death. Health and maxHealth are static, so they survive
 * scene reloads and are read and written by SaveData and GameManager. A normal attack damages
 * every enemy currently in the DetectObject zone in one frame. A charged attack repeats this every
 * frame while the player is long-jumping. Any object tagged "Finish" in the zone advances to the
 * next level. Taking damage resets the jump charge, stuns the player and starts an invulnerability
 * window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerCombat : MonoBehaviour
{
    public static int maxHealth = 3;
    public static int health = 3;
    public float defaultStun = 3f;
    public int attackDamage;
    public float attackSpeed;
    public float invulnerableWindow;
    public HealthDisplay healthDisplay;
    public PlayerMovement playerMovement;
    public Animator playerAnimator;
    public DetectObject detectObject;
    public DetectObject chargedDetectObject;
    public MesgBox mesgBox;

    private Animator anim;
    private bool isAttacking;
    private bool canBeHurt;
    public static PlayerCombat instance;

    void Awake()
    {
        instance = this;
    }

    public static PlayerCombat getInstance()
    {
        return instance;
    }
    void Start()
    {
        // Every scene start refills health to maxHealth, including after a death reload.
        health = maxHealth;
        HealthDisplay.updateHealthDisplay(health, maxHealth); // Set initial health
        anim = gameObject.GetComponent<Animator>();
        canBeHurt = true;
    }

    public void Attack()
    {
        // Attacks do nothing until the smack ability is unlocked.
        if (!PlayerUnlocks.hasSmack)
        {
            return;
        }
        if (!isAttacking)
        {
            StartCoroutine(AttackHelper());
        }
    }

    private IEnumerator AttackHelper()
    {
        isAttacking = true;
        anim.Play("toss");
        AudioManager.Instance.PlayAttackClip(); // Add Sound Effect

        // Destroyed objects compare equal to null in Unity but stay in the list. They are gathered
        // here and removed after the loop, because removing from a LinkedList during foreach
        // throws.
        LinkedList<GameObject> nulls = new LinkedList<GameObject>();
        if (detectObject.objs != null && detectObject.objs.Count > 0)
        {
            foreach (GameObject obj in detectObject.objs)
            {
                if (obj == null)
                {
                    nulls.AddLast(obj);
                    continue;
                }
                if (obj.tag == "Enemy")
                {
                    Debug.Log("damaged");
                    // The player's own tag is passed as the source tag.
                    obj.GetComponent<EnemyCombat>().Damage(attackDamage, tag);
                }
                if (obj.tag == "Finish")
                {
                    Debug.Log("You made it?");
                    // Hitting the level exit triggers the level change from inside the attack
                    // loop.
                    GameManager.toNextLevel();
                }
            }
            foreach (GameObject obj in nulls)
            {
                detectObject.objs.Remove(obj);
            }
        }

        // All hits resolve in the same frame the attack starts; the flag is cleared before the
        // single yield.
        isAttacking = false;
        yield return null;
    }
    
    public void ChargedAttack()
    {
        StartCoroutine(ChargedAttackHelper());
    }

    private IEnumerator ChargedAttackHelper()
    {
        isAttacking = true;
        AudioManager.Instance.PlayChargedAttackClip(); // Add Sound Effect

        LinkedList<GameObject> nulls = new LinkedList<GameObject>();
        Debug.Log("charged " + chargedDetectObject.objs.Count.ToString());
        // Repeats the hit pass every frame until the long jump ends. Each enemy's one-second
        // invulnerability limits repeated damage to one hit per second per enemy.
        while (playerMovement.LongJumping)
        {
            if (chargedDetectObject.objs != null && chargedDetectObject.objs.Count > 0)
            {
                foreach (GameObject obj in chargedDetectObject.objs)
                {
                    if (obj == null)
                    {
                        nulls.AddLast(obj);
                        continue;
                    }
                    if (obj.tag == "Enemy")
                    {
                        obj.GetComponent<EnemyCombat>().Damage(attackDamage, tag);
                    }
                    if (obj.tag == "Finish")
                    {
                        Debug.Log("You made it?");
                        GameManager.toNextLevel();
                    }
                }
                foreach (GameObject obj in nulls)
                {
                    chargedDetectObject.objs.Remove(obj);
                }
            }

            yield return null;
        }
        isAttacking = false;
        yield return null;
    }

    public void Damage(int amount, string tag, float stunTime = 0f)
    {
        // Hits inside the invulnerability window are ignored completely, so they cause no stun, no
        // charge reset and no display change.
        if (!canBeHurt)
        {
            return;
        }

        // Reset jump status.
        playerMovement.ChargeVal = 0;
        // A hit cancels any stored jump charge and its animator state.
        playerMovement.Charged = false;
        playerAnimator.SetBool("Charged", false);

        anim.Play("stun");
        health -= amount;
        StartCoroutine(invulnerable());
        // Stun never lasts less than defaultStun. With the default 3, a stunTime of 0 gives 3
        // seconds and a stunTime of 5 gives 5 seconds. A fatal hit reloads the scene instead of
        // stunning.
        if (health <= 0)
        {
            KillPlayer();
        } else if (stunTime < defaultStun)
        {
            StartCoroutine(stun(defaultStun));
        }
        else
        {
            StartCoroutine(stun(stunTime));
        }
        healthDisplay.maxHealth = maxHealth;
        healthDisplay.takeDamage(amount);
        GameManager.getInstance().ShowLifeUI();
    }

    private IEnumerator invulnerable()
    {
        canBeHurt = false;
        yield return new WaitForSeconds(invulnerableWindow);
        canBeHurt = true;
    }

    private IEnumerator stun(float time)
    {
        playerMovement.Locked = true;
        yield return new WaitForSeconds(time);
        playerMovement.Locked = false;
    }

    public void Heal(int amount)
    {
        GameManager.getInstance().ShowLifeUI();
        // Healing is capped at maxHealth. With health 2 and maxHealth 3, healing 3 gives 3, not 5.
        if (health + amount >= maxHealth)
        {
            health = maxHealth;
            healthDisplay.maxHealth = maxHealth;
            healthDisplay.currentHealth = health;
        }
        else
        {
            health += amount;
            healthDisplay.maxHealth = maxHealth;
            healthDisplay.currentHealth = health;
        }
    }

    private void Update()
    {
        // The life display is shown on damage or heal and hidden again as soon as health is full.
        if(maxHealth == health)
        {
            GameManager.getInstance().HideLifeUI();
        }
    }

    /// <summary>
    /// Reloads the active scene by build index; static health is refilled by Start in the reloaded
    /// scene.
    /// </summary>
    public void KillPlayer()
    {
        //load the scene again
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void testStart()
    {
        maxHealth = 3;
        health = 3;
    }
}
