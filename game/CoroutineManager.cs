/*
 * Lets objects that are not behaviours run coroutines on this one. Each coroutine is kept under an
 * owner and name pair, so it can be stopped later by that same pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs coroutines for objects that are not behaviours, kept by owner and name.
/// </summary>
public class CoroutineManager : MonoBehaviourSingleton<CoroutineManager>
{
    public void start_coroutine(object owner, string name, IEnumerator routine)
    {
        // Tuple keys compare by value, so the same owner and name always reach the same entry.
        m_coroutines[Tuple.Create(owner, name)] = StartCoroutine(routine);
    }

    public void stop_coroutine(object owner, string name)
    {
        Tuple<object, string> key = Tuple.Create(owner, name);
        Coroutine coroutine;
        // Stopping a pair that has no entry does nothing.
        if (m_coroutines.TryGetValue(key, out coroutine)) {
            StopCoroutine(coroutine);
            m_coroutines.Remove(key);
        }
    }

    #region MEMBER_DATA
    private Dictionary<Tuple<object, string>, Coroutine> m_coroutines = new Dictionary<Tuple<object, string>, Coroutine>();
    #endregion
}
