/*
 * Holds the projectile slot it shares with the arrow. On its first trigger hit with anything but a
 * pickup, it spawns four diagonal fragments at its position and destroys itself. When the hit is
 * an enemy it also deals one damage, with knockback along its travel direction.
 */
using UnityEngine;

public class BulletControl : MonoBehaviour
{
    public static BulletControl InstanceBullet { get; private set; }
    public GameObject projUL;
    public GameObject projUR;
    public GameObject projBL;
    public GameObject projBR;    

    /// <summary>
    /// Set on both hit paths, so a second trigger before the deferred destroy takes effect is
    /// ignored.
    /// </summary>
    private bool collided = false;
    private Rigidbody rb;


    void Awake(){
        if(InstanceBullet == null && ArrowControl.InstanceArrow == null){
            InstanceBullet = this;
            AudioSource.PlayClipAtPoint(GameController.Instance.bullet_sound, Camera.main.transform.position);
        }else{Destroy(gameObject);}
    }

    void Start(){rb = GetComponent<Rigidbody>();}
    
    void OnTriggerEnter(Collider other)
    {
        Debug.Log(collided);
        if(collided == false){
            if (other.gameObject.tag == "Enemy"){
                Debug.Log("Bullet Collided with enemy");
                // Fragments spawn before the damage call, at the point of impact.
                GenerateProjectiles();
                Debug.Log("Called generate projectiles");
                Utils.DealHealth(other.gameObject, -1, rb.linearVelocity.normalized);
                Debug.Log("Called deal health");
                Destroy(gameObject);
                collided = true;

            }else if(other.gameObject.tag != "Pickup"){
                Debug.Log("bullet collided");
                GenerateProjectiles();
                Destroy(gameObject);
                collided = true;
            }
        }
    }

    /// <summary>
    /// One prefab for each diagonal is spawned with no rotation; each prefab's motion comes from
    /// its own script.
    /// </summary>
    private void GenerateProjectiles(){
        Instantiate(projUL, transform.position, Quaternion.identity);
        Instantiate(projUR, transform.position, Quaternion.identity);
        Instantiate(projBL, transform.position, Quaternion.identity);
        Instantiate(projBR, transform.position, Quaternion.identity);


    }
}
