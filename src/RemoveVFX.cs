/*
 * Destroys its own GameObject removeTime seconds after Start; callers set removeTime right after
 * AddComponent, before Start runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RemoveVFX : MonoBehaviour {

    public float removeTime = 0.2f;

    // Use this for initialization
    void Start () {

        StartCoroutine(coRemoveVFX(removeTime));
    }

    protected IEnumerator coRemoveVFX(float time)
    {
        yield return new WaitForSeconds(time);
        GameObject.Destroy(gameObject);
    }

}
