/*
 * Moves an enemy along waypoints in FixedUpdate. At the end of the path it passes Number to
 * GameManger.ChangeGameHP, leaves GM.Masters and is destroyed. Each step is speed × CurrentSpeed ×
 * AddSpeed. SetStopTime zeroes CurrentSpeed and SetSpeedCut lowers AddSpeed, and both return to 1
 * when their timers run out. SetPos must be called before the first physics step, because _Pos is
 * read there.
 */
using System.Collections.Generic;
using UnityEngine;
public class MasterMove : MonoBehaviour
{
    public float speed = 0.01f;
    public float AddSpeed = 1f;
    public float CurrentSpeed = 1f;

    private Transform[] _Pos;
    private int posIndex;

    public int Number=1;
    /// <summary>
    /// Scaled inversely to speed so the animation rate stays about the same. The default 0.01 × 500
    /// gives 5; with the pack, 0.13 × 38 (from integer 500/13) gives 4.94.
    /// </summary>
    private int anispeed=500;
    private Animator ani;

    private float stoptimer;
    private float StopTime;

    private float cuttimer;
    private float CutTime;
    // Start is called before the first frame update
    void Start()
    {
        if(GameManger.Instance.IsPack)
        {
            speed *= 13f;
            anispeed /= 13;
        }
        ani = transform.GetChild(0).GetComponent<Animator>();
    }
    public void SetStartSpeed(float times)
    {
        speed *= times;
        anispeed =(int)(anispeed/times);
    }
    public void SetPos(Transform[] pos)
    {
        _Pos=pos;
        transform.LookAt(_Pos[posIndex]);
    }
    public void SetStopTime(float time)
    {
        CurrentSpeed=0;
        StopTime=time;
        stoptimer=0;
    }
    public void SetSpeedCut(float speed,float time)
    {
        // A slow only replaces a weaker one. If AddSpeed is 0.5 and 0.7 arrives, 0.5 stays, but
        // the timer still restarts with the new duration.
        if(AddSpeed>=speed)
        {
            AddSpeed=speed;
        }
        CutTime=time;
        cuttimer=0;
    }
    void Update()
    {
        
        
    }
    void FixedUpdate()
    {
        
        
        if(posIndex<_Pos.Length)
        {

            // Within 0.025 units the waypoint counts as reached; a step never goes past it, so the
            // pack's 13x step lands on it instead of swinging around it.
            if(Vector3.Distance(transform.position,_Pos[posIndex].position)>=0.025f)
            {
                
                ani.speed = CurrentSpeed*AddSpeed*speed*anispeed;
                transform.position += transform.forward*Mathf.Min(speed*CurrentSpeed*AddSpeed,Vector3.Distance(transform.position,_Pos[posIndex].position));
            }
            else
            {
                posIndex++;
            }
            if(posIndex<_Pos.Length)
                transform.LookAt(_Pos[posIndex]);
        }
        else
        {
            
            GameManger.Instance.ChangeGameHP(Number);
            GameManger.Instance.Masters.Remove(gameObject);
            Destroy(gameObject);
            // Destroy waits for the frame's end, so no further physics step of this frame may leak it
            // again.
            enabled = false;
            
        }
        // Inside FixedUpdate, Time.deltaTime returns the fixed step. Both timers start at 0, so on
        // the first step CurrentSpeed is set to its existing value of 1.
        if( stoptimer<=StopTime)
        {
            
            stoptimer+=Time.deltaTime;
            
            if(stoptimer>=StopTime)
            {
                
                CurrentSpeed=1f;
            }
        }
        if( cuttimer<=CutTime)
        {
            
            cuttimer+=Time.deltaTime;
            
            if(cuttimer>=CutTime)
            {
                
                AddSpeed=1f;
            }
        }
    }
}
