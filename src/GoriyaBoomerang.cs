/*
 * Spawns a boomerang at this object's position and records this object as its owner.
 */
using UnityEngine;

public class GoriyaBoomerang: WeaponUtils
{
    public GameObject boomerang_prefab;
    public void RenderWeapon() {
        GameObject boomerang_instance = Instantiate(boomerang_prefab, transform.position, Quaternion.identity);
        GoriyaBoomerangControl boomerang_script = boomerang_instance.GetComponent<GoriyaBoomerangControl>();
        boomerang_script.owner = gameObject;
    }
}
