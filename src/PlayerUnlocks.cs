/*
 * Static ability flags, false until the matching activate method sets them; these methods only
 * ever set them to true.
 */
using UnityEngine;

//stores the current player attributes

public class PlayerUnlocks : MonoBehaviour
{

    public static bool hasHighJump;
    public static bool hasSmack;
    public static bool hasCharge;

    public static void activateHighJump() {
        hasHighJump = true;
    }
    public static void activateSmack() { 
        hasSmack = true;
    }
    public static void activateCharge() { 
        hasCharge = true;
    }
}
