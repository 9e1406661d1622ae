/*
 * Switches between the normal map and a custom level by teleporting the camera and player to fixed
 * coordinates and toggling the level's UI. Pressing 4 while controls are on starts the level.
 * EndCustomLevel dismounts first if needed, puts the player and horse back, and clears the static
 * flag. Both paths ask the player component to update enemy movement after the move.
 */
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.UI;

public class CustomLevel : MonoBehaviour
{
    private GameObject playerCamera;
    public Transform customLevelCamera;
    public Transform playerLocation;
    public Player player_comp;

    /// <summary>
    /// Static so other scripts can read it without a reference; FollowPlayer checks it to decide
    /// whether the horse trails the player.
    /// </summary>
    public static bool is_custom_level = false;
    public MountHorse mount;
    private GameObject playerobj;
    public Canvas CarrotCanvas;
    public GameObject MountHorseCanvas;
    public GameObject DismountHorseCanvas;
    public GameObject horseobj;
   
    public GameObject slider;

    // Start is called before the first frame update
    void Start()
    {
        playerobj = GameObject.Find("Player");
        CarrotCanvas.gameObject.SetActive(false);
        MountHorseCanvas.gameObject.SetActive(false);
        playerCamera = GameObject.Find("Main Camera");
    }

    // Update is called once per frame
    void Update()
    {
        // is_custom_level is static; EndCustomLevel sets it back, so the level can start again.
        if (Input.GetKeyDown(KeyCode.Alpha4) && (ArrowKeyMovement.controlsOn == true ) && (is_custom_level == false))
        {
            is_custom_level = true;
            StartCustomLevel();

        }
    }


    public void EndCustomLevel()
    {   
        // Dismounting comes before the teleport so the mounted state is already cleared when the
        // player and horse are moved apart.
        if (MountHorse.isMounted){
            mount.Dismount();
        }
        
        
        
        // The camera keeps z = -10 so it stays in front of the z = 0 plane that the player and
        // horse are placed on.
        playerCamera.transform.position = new Vector3(39.5f, 6.5f , -10);

        playerobj.transform.position = new Vector3(39.5f , 3 , 0);
        horseobj.transform.position = new Vector3( 4 , 82 ,0);
       
    
        CarrotCanvas.gameObject.SetActive(false);
        MountHorseCanvas.SetActive(false);
        DismountHorseCanvas.SetActive(false);
        slider.SetActive(false);
        // Clearing the flag lets the 4 key start the level again and stops the horse from
        // following.
        is_custom_level = false;
        Debug.Log(Utils.GetCurrentRoom(playerobj));
        player_comp.UpdateEnemyMovement();


    }


    public void StartCustomLevel()
    {

        // Only the camera and player are moved here; the horse is expected to already be in the
        // level area.
        playerCamera.transform.position = new Vector3(7.5f, 83.5f , -10);

        playerobj.transform.position = new Vector3(3 , 80 , 0);

        CarrotCanvas.gameObject.SetActive(true);
        MountHorseCanvas.SetActive(true);

        slider.SetActive(true);
        string room = Utils.GetCurrentRoom(playerobj);
        player_comp.UpdateEnemyMovement();


        Debug.Log(room);


    }
}
