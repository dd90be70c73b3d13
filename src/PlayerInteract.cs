/*
 * Shows interaction prompts and starts NPC actions by scanning tagged objects near the player
 * every frame. The prompt is cleared first and enabled again for each NPC or enemy in range, so it
 * shows only while something qualifies; Fire2 near an NPC runs the action picked by its NPC_ID.
 */
using UnityEngine;


public class PlayerInteract : MonoBehaviour
{
    public MesgBox mesg;
    public ButtonPrompt button;

    public ShopManager shopUI;

    private void Start()
    {
       // Message box and prompt fall back to their static instances; shopUI has no fallback.
       if (!mesg) 
        {  
            mesg = MesgBox.getInstance();
        }
        if (!button) 
        { 
            button = ButtonPrompt.getInstance();
        }
    }

    public void Update()
    {
        if (GameManager.gamePaused)
        {
            return;
        }
        button.disable();

        GameObject[] npcs = GameObject.FindGameObjectsWithTag("npc");

        foreach (GameObject item in npcs)
        {
            Vector3 distance = item.transform.position - transform.position;
            NPCScript npcScript = item.GetComponent<NPCScript>();

            if (npcScript)
            {
                // Squared distance avoids a square root; 21 is a radius of about 4.6 units.
                if (distance.sqrMagnitude < 21)
                {
                    button.enable(0);
                    // Every NPC in range sees the same press, so two close NPCs would both
                    // respond.
                    if (Input.GetButtonDown("Fire2"))
                    {
                        button.disable();
                        int npcid = npcScript.NPC_ID;
                        // IDs other than 0 to 3 show the prompt but do nothing.
                        if (npcid == 0) //NPC 1
                        {
                            mesg.openMessage(3);
                        }
                        else if (npcid == 1) //NPC 2
                        {
                            mesg.openMessage(4);
                        }
                        else if (npcid == 2) { //NPC 3 (sly fox)
                            GuideProgression.interactWithGuide();
                        }
                        else if (npcid == 3) { //Cabbage traders
                            mesg.openMessage(10);
                            shopUI.OpenShop();
                        }
                    }
                }
            }
           
        }

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

        foreach (GameObject item in enemies)
        {
            Vector3 distance = item.transform.position - transform.position; 
            // A squared distance of 60 is about 7.7 units; this runs after the NPC loop, so an
            // enemy in range makes the last enable call.
            if (distance.sqrMagnitude < 60) //only check for enemies with the smack unlocked
            {
                if(PlayerUnlocks.hasSmack){
                    button.enable(1);
                }
                
            }

        }


    }

}
