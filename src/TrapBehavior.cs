using UnityEngine;

/// <summary>
/// Shared by every trap: ActivateTrap springs it, DeactivateTrap returns it to idle.
/// </summary>
public interface TrapBehavior
{
    void ActivateTrap();

    void DeactivateTrap();
}
