/*
 * Runs a coroutine from code that has no MonoBehaviour of its own by creating a fresh GameObject
 * with a CoroutinerInstance, which hosts the routine and then destroys itself.
 */
using UnityEngine;
using System.Collections;


public class Coroutiner {

	public static Coroutine StartCoroutine(IEnumerator iterationResult)
    {
        GameObject coroutinerObject = new GameObject("Coroutiner");
        CoroutinerInstance coroutinerInstance = coroutinerObject.AddComponent<CoroutinerInstance>();
        return coroutinerInstance.ProcessWork(iterationResult);
    }

}
