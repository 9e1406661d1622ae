/*
 * Holds one arrow at a time, sharing that single slot with the bullet; its first trigger hit on an
 * enemy deals one damage and destroys it.
 */
using UnityEngine;

public class ArrowControl : MonoBehaviour
{
    public static ArrowControl InstanceArrow { get; private set; }

    private bool collided = false;
    private Rigidbody rb;

    void Awake(){
        // The arrow is kept only while neither an arrow nor a bullet is live; otherwise it is
        // destroyed here before any sound plays.
        if(InstanceArrow == null && BulletControl.InstanceBullet == null){
            InstanceArrow = this;
            AudioSource.PlayClipAtPoint(GameController.Instance.sword_sound, Camera.main.transform.position);
        }else{Destroy(gameObject);}
    }

    void Start(){rb = GetComponent<Rigidbody>();}
    
    void OnTriggerEnter(Collider other)
    {
        Debug.Log(collided);
        if(collided == false){
            if (other.gameObject.tag == "Enemy"){
                // Knockback uses the arrow's unit travel direction, so a velocity of (10,0) pushes
                // the enemy along (1,0).
                Utils.DealHealth(other.gameObject, -1, rb.linearVelocity.normalized);
                Destroy(gameObject);
                collided = true;
            }else if(other.gameObject.tag != "Pickup"){
                Debug.Log("bullet collided");
                Destroy(gameObject);
            }
        }
    }
}
