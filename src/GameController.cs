using UnityEngine;

/// <summary>
/// One per scene: the sound clips the scripts play and the items an enemy may drop.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance { get; private set; }

    public AudioClip sword_sound;
    public AudioClip bullet_sound;
    public AudioClip pickup_sound;
    public AudioClip unlock_sound;
    public AudioClip lock_sound;
    public AudioClip push_block_sound;
    public AudioClip push_button_sound;
    public AudioClip open_gate_sound;
    public AudioClip place_bomb_sound;
    public AudioClip bomb_explode_sound1;
    public AudioClip bomb_explode_sound2;
    public AudioClip boomerang_hit_sound;
    public AudioClip hit_player_sound;
    public AudioClip hit_enemy_sound;
    public AudioClip horse_sound;
    public AudioClip carrot_sound;

    public GameObject[] item_prefabs;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// One of the item prefabs at random, or null when there are none.
    /// </summary>
    public GameObject GetRandomItemPrefab()
    {
        if (item_prefabs == null || item_prefabs.Length == 0)
        {
            return null;
        }
        return item_prefabs[Random.Range(0, item_prefabs.Length)];
    }
}
