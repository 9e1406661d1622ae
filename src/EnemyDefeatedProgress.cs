using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One per scene: counts the enemies left in each room and keeps a room's doors shut until they
/// are all defeated.
/// </summary>
public class EnemyDefeatedProgress : MonoBehaviour
{
    public static EnemyDefeatedProgress Instance { get; private set; }
    public static Dictionary<string, int> number_enemies = new Dictionary<string, int>();

    void Awake()
    {
        Instance = this;
    }

    // Start runs once every object of the scene exists.
    void Start()
    {
        init_dictionary();
    }

    /// <summary>
    /// Counts afresh the "Enemy" tagged objects with HasHealth in each room.
    /// </summary>
    public void init_dictionary()
    {
        number_enemies = new Dictionary<string, int>();
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            if (enemy.GetComponent<HasHealth>() == null)
            {
                continue;
            }
            string room = Utils.GetCurrentRoom(enemy);
            number_enemies.TryGetValue(room, out int count);
            number_enemies[room] = count + 1;
        }
    }

    /// <summary>
    /// While the room has enemies left, its door triggers are solid so the player cannot leave;
    /// they turn back into triggers once the count reaches 0. Solid (locked) doors are left alone.
    /// </summary>
    public static IEnumerator LockUntilEnemiesDefeated(string room)
    {
        if (!number_enemies.ContainsKey(room) || number_enemies[room] <= 0)
        {
            yield break;
        }

        List<Collider> door_triggers = new List<Collider>();
        foreach (string door_tag in new string[] { "DoorRight", "DoorLeft", "DoorUp", "DoorDown" })
        {
            foreach (GameObject door in GameObject.FindGameObjectsWithTag(door_tag))
            {
                Collider door_collider = door.GetComponent<Collider>();
                if (door_collider != null && door_collider.isTrigger && Utils.GetCurrentRoom(door) == room)
                {
                    door_triggers.Add(door_collider);
                }
            }
        }

        foreach (Collider door_collider in door_triggers)
        {
            door_collider.isTrigger = false;
        }

        while (number_enemies.ContainsKey(room) && number_enemies[room] > 0)
        {
            yield return null;
        }

        foreach (Collider door_collider in door_triggers)
        {
            door_collider.isTrigger = true;
        }
    }
}
