/*
 * Holds shared compile-time constants: a gravity value and the sprite indices for the W, A, S and
 * D key prompts.
 */
using UnityEngine;

public class Constants : MonoBehaviour
{
    public const float GRAVITY = 80.0f;
    public const int W_KEY_SPRITE_INDEX = 2;
    public const int A_KEY_SPRITE_INDEX = 3;
    public const int S_KEY_SPRITE_INDEX = 4;
    public const int D_KEY_SPRITE_INDEX = 5;
}
