/*
 * Pressing Z places one bomb at the player with a sound and spends one from stock, only while
 * controls are on, stock is positive and no bomb exists.
 */
using UnityEngine;

public class Bomb : WeaponUtils
{
    public GameObject bomb_prefab;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Z) && ArrowKeyMovement.controlsOn && GetComponent<HasInventory>().GetBombs() > 0 && BombControl.Instance == null){
            RenderWeapon();
            inventory.AddBombs(-1);
        }
    }

    public void RenderWeapon(){
        AudioSource.PlayClipAtPoint(GameController.Instance.place_bomb_sound, Camera.main.transform.position);
        Instantiate(bomb_prefab, transform.position, Quaternion.identity);
    }
}
