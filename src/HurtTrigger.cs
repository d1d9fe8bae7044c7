/*
 * A Hurt component with a required Collider, which Unity adds when the component is attached.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class HurtTrigger : Hurt
{
    protected void OnTriggerEnter(Collider triggeredCollider)
    {
    }
}
