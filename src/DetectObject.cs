/*
 * Keeps a running list of every object currently inside this trigger. An object is added on enter
 * and its first matching entry is removed on exit, so an object whose several colliders enter
 * appears once per collider.
 */
using System.Collections.Generic;
using UnityEngine;

public class DetectObject : MonoBehaviour
{
    public LinkedList<GameObject> objs;

    // Start is called before the first frame update
    void Start()
    {
        objs = new LinkedList<GameObject>();
    }

    private void OnTriggerEnter(Collider col)
    {
        Debug.Log(col.gameObject.tag);
        objs.AddLast(col.gameObject);
    }

    private void OnTriggerExit(Collider col)
    {
        objs.Remove(col.gameObject);
    }
}
