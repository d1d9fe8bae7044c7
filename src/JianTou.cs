/*
 * Bobs the object 50 units down and back in an endless one-second cycle. Each half-second wait
 * equals the tween duration, so the next tween starts as the previous one ends. The coroutine
 * stops when the object is disabled or destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class JianTou : MonoBehaviour
{
    private Vector3 startpos;
    
    void Start()
    {
        startpos=transform.localPosition;
        StartCoroutine(Move());
    }
    IEnumerator Move()
    {
        while(true)
        {
            transform.DOLocalMoveY(startpos.y-50,0.5f);
            yield return new WaitForSeconds(0.5f);
            transform.DOLocalMoveY(startpos.y,0.5f);
            yield return new WaitForSeconds(0.5f);
        }
    }
    void Update()
    {
        
    }
}
