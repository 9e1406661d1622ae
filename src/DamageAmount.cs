/*
 * Holds a per-object damage value, 0.5 by default.
 */
using UnityEngine;

public class DamageAmount : MonoBehaviour
{

    public float damage_amount = 0.5f;
}
