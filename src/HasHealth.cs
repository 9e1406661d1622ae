using UnityEngine;

/// <summary>
/// Health of the player and of each enemy. The first drop to 0 or below ends the game for the
/// player; an enemy counts its room down in EnemyDefeatedProgress and is destroyed.
/// </summary>
public class HasHealth : MonoBehaviour
{
    public float health = 3f;
    private bool is_dead = false;

    public float getHealth()
    {
        return health;
    }

    public void SetHealth(float new_health)
    {
        health = new_health;
        CheckDeath();
    }

    public void AlterHealth(float amount)
    {
        health += amount;
        CheckDeath();
    }

    private void CheckDeath()
    {
        if (health > 0 || is_dead)
        {
            return;
        }
        is_dead = true;

        Player player = GetComponent<Player>();
        if (player != null)
        {
            player.EndGame();
            return;
        }

        string room = Utils.GetCurrentRoom(gameObject);
        if (EnemyDefeatedProgress.number_enemies.ContainsKey(room))
        {
            EnemyDefeatedProgress.number_enemies[room] -= 1;
        }
        Destroy(gameObject);
    }
}
