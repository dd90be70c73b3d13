/*
 * Abstract base for tutorial goals. Subclasses set completed, and GuideProgression polls
 * isComplete each frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public abstract class Objective : MonoBehaviour
{
    protected bool completed;

    public abstract void declareObjective();

    public abstract void checkCompletion();

    public abstract void completeObjective();

    public bool isComplete()
    {
        return completed;
    }
}
