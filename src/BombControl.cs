/*
 * Runs one placed bomb. Start captures the enemy list and starts the fuse. After two seconds the
 * bomb spawns dust and sounds, hits enemies in range, blanks its sprite and destroys itself 0.3
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class BombControl : MonoBehaviour
{
    public static BombControl Instance { get; private set; }
    private Rigidbody rb;
    public GameObject[] all_enemies;
    public GameObject bombDustPrefab;

    void Awake(){
        // A second bomb spawned while one is live destroys itself.
        if(Instance == null){
            Instance = this;
        }else{Destroy(gameObject);}
    }

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // Enemies that spawn after placement are not in this list, so the blast never reaches
        // them.
        all_enemies = GameObject.FindGameObjectsWithTag("Enemy");
        StartCoroutine(WaitToBlowUp());
    }

    void Update(){}

    IEnumerator WaitToBlowUp(){
        yield return new WaitForSeconds(2f);
        StartCoroutine(GenerateDust());
        foreach(GameObject enemy in all_enemies){
            // Enemies destroyed during the fuse are skipped, and the 2-unit radius is inclusive:
            // an enemy exactly 2 units away takes the 3 damage.
            if (enemy != null && Vector3.Distance(transform.position, enemy.transform.position) <= 2){
                Utils.DealHealth(enemy.gameObject, -3, Vector3.zero);
            }
        }
        GetComponent<SpriteRenderer>().sprite = null;
        yield return new WaitForSeconds(0.3f);

        Destroy(gameObject);

    }

    public IEnumerator GenerateDust(){
        GameObject dust = Instantiate(bombDustPrefab, transform.position, Quaternion.identity);
        
        AudioSource.PlayClipAtPoint(GameController.Instance.bomb_explode_sound1, Camera.main.transform.position);
        AudioSource.PlayClipAtPoint(GameController.Instance.bomb_explode_sound2, Camera.main.transform.position);
        yield return new WaitForSeconds(0.3f);
        Destroy(dust);
    }

    void OnTriggerEnter(Collider other){}
}
