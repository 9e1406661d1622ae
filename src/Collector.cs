/*
 * Turns trigger contacts with objects tagged Pickup into inventory or health changes, picking the
 * effect from a substring or prefix of the touched object's name. Each matched pickup is destroyed
 * and a sound plays at the main camera. The inventory and health components are looked up once in
 * Start on the same object. Pickups whose names match no branch are left in the scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Collector : MonoBehaviour
{

    HasInventory inventory;
    HasHealth hasHealth;
    public AudioClip rupee_collection_sound;
    // Start is called before the first frame update
    void Start()
    {
        inventory = GetComponent<HasInventory>();
        hasHealth = GetComponent<HasHealth>();
        // A missing inventory only logs a warning, and matched pickups are still destroyed with
        // nothing stored.
        if (inventory == null) {
            Debug.LogWarning("!!WARNING!! GameObject with a collector has no inventory to store things in.");
        }
    }

    private void OnTriggerEnter(Collider coll) {
        GameObject obj_hit = coll.gameObject;
        // Branches are tested in order, so a name matching several takes the first; a name
        // containing both rupee and Key counts as a rupee.
        if (obj_hit.tag == "Pickup") {
            if (obj_hit.name.Contains("rupee")) {
                if (inventory != null) {
                    inventory.AddRupees(1);
                }
                Destroy(obj_hit);
                AudioSource.PlayClipAtPoint(rupee_collection_sound, Camera.main.transform.position);
            }
            else if(obj_hit.name.Contains("Key")) {
                if (inventory != null) {
                    inventory.AddKeys(1);
                }
                Destroy(obj_hit);
                AudioSource.PlayClipAtPoint(GameController.Instance.pickup_sound, Camera.main.transform.position);
            }
            else if(obj_hit.name.Contains("Heart") && (hasHealth.getHealth() >= 0) ) {
                if (hasHealth != null) {
                    // Health is capped at 3. At 2 or less it rises by one, so 2 becomes 3. Above 2
                    // it is set straight to 3.
                    if (hasHealth.getHealth() <= 2) {
                        hasHealth.AlterHealth(1);
                    }
                    else {
                        hasHealth.SetHealth(3);
                    }
                }
                Destroy(obj_hit);
                AudioSource.PlayClipAtPoint(GameController.Instance.pickup_sound, Camera.main.transform.position);
            }
            else if (obj_hit.name.StartsWith("Bomb")) {
                if(inventory != null) {
                    // Each bomb pickup adds four bombs at once.
                    inventory.AddBombs(4);
                }
                Destroy(obj_hit);
                AudioSource.PlayClipAtPoint(GameController.Instance.pickup_sound, Camera.main.transform.position);
            }
            else if (obj_hit.name.StartsWith("PickupBoomerang")) {
                if (inventory != null) {
                    // The bow and boomerang are flags, so a second copy changes nothing but is
                    // still destroyed.
                    inventory.HasBoomerang = true;
                }
                Destroy(obj_hit);
                AudioSource.PlayClipAtPoint(GameController.Instance.pickup_sound, Camera.main.transform.position);
            }
            else if (obj_hit.name.StartsWith("PickupBow")) {
                if (inventory != null) {
                    inventory.HasBow = true;
                }
                Destroy(obj_hit);
                AudioSource.PlayClipAtPoint(GameController.Instance.pickup_sound, Camera.main.transform.position);
            }
            else if (obj_hit.name.StartsWith("Carrot")) {
                Debug.Log("carrot");
                if (inventory != null) {
                    inventory.AddCarrots(1);
                }
                Destroy(obj_hit);
                AudioSource.PlayClipAtPoint(GameController.Instance.pickup_sound, Camera.main.transform.position);
            }
        }
    }
}
