/*
 * Coroutine that sums frame time until it reaches time and then calls action. timer never resets,
 * so running the same instance again fires at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Timer
{
    private float timer;
    public IEnumerator SetTimer( float time,Action action)
    {
        while (timer<time)
        {
            timer += Time.deltaTime;
            yield return null;
        }
        action();
    }
}
