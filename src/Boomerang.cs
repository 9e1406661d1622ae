/*
 * Z throws a boomerang only when this object is named Player, controls are on, no boomerang exists
 * and no weapon is in use. The new boomerang gets this transform as its return target.
 */
using UnityEngine;

public class Boomerang : WeaponUtils
{
    public GameObject boomerang_prefab;    
    void Update()
    {
        if (gameObject.name == "Player" && Input.GetKeyDown(KeyCode.Z) && ArrowKeyMovement.controlsOn
        && !BoomerangControl.Instance && !isUsingWeapon)
        {
            RenderWeapon();
            Debug.Log("Rendered weapon");
        }
    }

    public void RenderWeapon(){
        GameObject weapon = Instantiate(boomerang_prefab, transform.position, Quaternion.identity);
        BoomerangControl control = weapon.GetComponent<BoomerangControl>();
        control.owner = transform;
    }
}
