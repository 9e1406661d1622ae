/*
 * Handles this object's trigger contacts with Enemy-tagged objects, chosen by name prefix. Gels
 * are killed outright with a hit sound and a chance of an item drop. Stalfos and BladeTrap
 * contacts kill nothing and only start the HorseControl cooldown, and only while the rider is
 * mounted.
 */
using UnityEngine;

public class KillEnemies : MonoBehaviour
{
    GameObject playerobj;
    MountHorse mountHorse;
    HorseControl horseControl;
    // Start is called before the first frame update
    void Start()
    {
        playerobj = GameObject.Find("Player");
        mountHorse = playerobj.GetComponent<MountHorse>();
        horseControl = GetComponent<HorseControl>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy") {
            if (other.name.StartsWith("Gel"))
            {
                GameObject item = GameController.Instance.GetRandomItemPrefab();
                // With integer arguments, Range(1,4) returns 1, 2 or 3, so an item drops one time
                // in three when a prefab is available.
                if (item != null && Random.Range(1, 4) == 1) {
                    Instantiate(item, other.transform.position, Quaternion.identity);
                }
                
                // Health is set straight to 0 whatever the Gel had.
                other.GetComponent<HasHealth>().SetHealth(0);
                AudioSource.PlayClipAtPoint(GameController.Instance.hit_enemy_sound, Camera.main.transform.position);
            } else if (other.name.StartsWith("Stalfos")) {
                // Only the cooldown on this object's HorseControl is started; the Stalfos itself
                // is not affected.
                if (MountHorse.isMounted) {
                    GetComponent<HorseControl>().StartCooldown();
                }
            } else if (other.name.StartsWith("BladeTrap")) {
                if (MountHorse.isMounted) {
                    GetComponent<HorseControl>().StartCooldown();
                }
            }
        }
    }
}
