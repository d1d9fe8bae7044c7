/*
 * Stores a damage amount for subclasses; a negative amount leaves the previous value in place.
 */
using UnityEngine;

public abstract class Hurt : MonoBehaviour
{
    public float _hurt;
    public void SetDamage(float hurtAmount)
    {
        if (hurtAmount < 0)
        {
            return;
        }
        _hurt = hurtAmount;
    }
}
