using UnityEngine;

/// <summary>
/// Plays the idle sniff at random, roughly 1 frame in 2000.
/// </summary>
public class PlayerAnim : MonoBehaviour
{
    public bool animActive;
    public Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        AnimatorStateInfo animStateInfo = anim.GetCurrentAnimatorStateInfo(0);
        // 420 is one arbitrary value out of 0–1999.
        if(Random.Range(0,2000) == 420 && !animActive){
            animActive = true;
            anim.Play("Base Layer.IdleSniff",0,0f);
        }
        else if(animActive && animStateInfo.normalizedTime > 4.0f){
            animActive = false;
        }

    }    
}
