/*
 * Hosts Coroutiner's routines: DontDestroyOnLoad keeps the host across scene loads, and
 * DestroyWhenComplete waits for the routine to finish before destroying the host's GameObject.
 */
using UnityEngine;
using System.Collections;

public class CoroutinerInstance : MonoBehaviour {

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public Coroutine ProcessWork(IEnumerator iterationResult)
    {
        return StartCoroutine(DestroyWhenComplete(iterationResult));
    }

    public IEnumerator DestroyWhenComplete(IEnumerator iterationResult)
    {
        yield return StartCoroutine(iterationResult);
        Destroy(gameObject);
    }
}
