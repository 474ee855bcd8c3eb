using System;
using System.Collections;
using UnityEngine;

public static class GameHelper
{
    /// <summary>
    /// Calls action on a coroutine of owner once delay seconds have passed, and again after each
    /// further delay while repeat is set.
    /// </summary>
    public static Coroutine wait_to_call(MonoBehaviour owner, Action action, float delay, bool repeat)
    {
        return owner.StartCoroutine(wait_to_call_coroutine(action, delay, repeat));
    }

    private static IEnumerator wait_to_call_coroutine(Action action, float delay, bool repeat)
    {
        do {
            yield return new WaitForSeconds(delay);
            action();
        } while (repeat);
    }
}
