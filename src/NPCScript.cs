/*
 * Carries an inspector-set integer identifier for an NPC and has no behaviour of its own.
 */
using UnityEngine;

public class NPCScript : MonoBehaviour
{
    public int NPC_ID;
}
