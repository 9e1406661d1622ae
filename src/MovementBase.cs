using UnityEngine;

/// <summary>
/// Base class of the enemies' movement scripts; the game turns an enemy's movement on and off
/// through it (room changes, knockback, stuns).
/// </summary>
public class MovementBase : MonoBehaviour
{
}
