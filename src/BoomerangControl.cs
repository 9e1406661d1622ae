/*
 * Flies one boomerang out in the facing direction until it is maxDistance from its start. After
 * that it steers back toward owner each frame and is destroyed within one unit of it. While alive
 * it holds WeaponUtils.isUsingWeapon up and lowers it on both destroy paths in Update. Enemies it
 * touches are stunned, ignored or damaged according to their name, and the boomerang keeps flying.
 */
using UnityEngine;
using System.Collections;

public class BoomerangControl : MonoBehaviour
{
    public static BoomerangControl Instance { get; private set; }
    public float throwSpeed = 9f;       
    public float maxDistance = 5f;      
    public float returnSpeed = 9f;      

    private Rigidbody rb;
    public Transform owner;       
    public bool isReturning = false;    
    private Vector3 startPoint;         
    private AudioSource sound;

    void Awake(){
        if(Instance == null){
            Instance = this;
        }else{Destroy(gameObject);}
    }

    void Start()
    {
        // Lowered only in Update, when the owner is gone or the boomerang is caught.
        WeaponUtils.isUsingWeapon = true;
        // The clip repeats every 0.1875 seconds for the boomerang's whole life, and the loop ends
        // when the object is destroyed.
        StartCoroutine(PlayTrimmedAudio());
        rb = GetComponent<Rigidbody>();

        //Store the starting position
        startPoint = transform.position;

        //Set initial throwing direction base off of direction player is facing
        if (ArrowKeyMovement.current_direction == "right")
        {
           rb.linearVelocity = new Vector2(1f,0).normalized*throwSpeed;
        }
        else if (ArrowKeyMovement.current_direction == "left")
        {
            rb.linearVelocity = new Vector2(-1f,0).normalized*throwSpeed;
        }
        else if (ArrowKeyMovement.current_direction == "up")
        {
            rb.linearVelocity = new Vector2(0,1f).normalized*throwSpeed;
        }
        else if (ArrowKeyMovement.current_direction == "down")
        {
            rb.linearVelocity = new Vector2(0,-1f).normalized*throwSpeed;
        }
    }

    void Update()
    {   

        //prevents NPE if player gets hit during boomerang maneuiver
        if(owner == null){
            WeaponUtils.isUsingWeapon = false;
            Destroy(gameObject);
            return;
        }

        transform.Rotate(Vector3.forward * 720 * Time.deltaTime); //spin effect

        //Sees if boomerang has traveled the max distance. Starts return phase if so
        if (!isReturning && Vector3.Distance(startPoint, transform.position) >= maxDistance)
        {
            isReturning = true;
        }

        //return to sender
        if (isReturning)
        {
            // The direction is recomputed every frame, so the return homes in on an owner who
            // keeps moving.
            Vector3 direction = (owner.position - transform.position).normalized;
            rb.linearVelocity = direction * returnSpeed;

            //once it reaches the player, this will destroy boomerang
            if (Vector3.Distance(transform.position, owner.position) < 1f)
            {
                // The flag is cleared before the destroy so that the next throw is allowed.
                WeaponUtils.isUsingWeapon = false;
                Destroy(gameObject);
            }
        }
    }
    private IEnumerator PlayTrimmedAudio(){
        while(true){
            AudioSource.PlayClipAtPoint(GameController.Instance.unlock_sound, Camera.main.transform.position);
            yield return new WaitForSeconds(0.1875f);
        }
    }
    //hurt enemies with boomerang but keep it alive
    void OnTriggerEnter(Collider other){
        // The boomerang survives a hit, so one throw can strike the same enemy on the way out and
        // again on the way back.
        if(other.gameObject.tag == "Enemy"){
            if(other.gameObject.name.Contains("Goriya") || other.gameObject.name.Contains("Stalfos") ||
            other.gameObject.name.Contains("Wallmaster")){
                // The stun runs on the enemy's HasHealth component, so it continues after the
                // boomerang is destroyed.
                other.gameObject.GetComponent<HasHealth>().StartCoroutine(Utils.stun_enemy(other.gameObject));
            }else if(other.gameObject.name.Contains("Dragon")){
                return;
            }else{
                Utils.DealHealth(other.gameObject, -1, Vector3.zero);
            }
        }        
    }
}
