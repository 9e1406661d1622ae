/*
 * Holds what every weapon shares: component references read from this GameObject in Start, a
 * static isUsingWeapon flag common to all weapon instances, and two sprite helpers.
 * GetLinkSpriteThrust shows frame 0 of the walk list for current_direction and
 * GetLinkSpriteStopThrust frame 1, so a weapon calls the first as it strikes and the second as it
 * ends.
 */
using UnityEngine;

public class WeaponUtils : MonoBehaviour
{
    //Variables used by every weapon
    public bool isInInventory;
    /// <summary>
    /// Being static, this one flag covers every weapon; Sword holds it for its whole swing to block
    /// another.
    /// </summary>
    public static bool isUsingWeapon;
    public ArrowKeyMovement MovementComponent;
    public Rigidbody rb;
    

    public SpriteRenderer LinkSpriteRenderer;

    public HasInventory inventory;
    public HasHealth health;
    //Variables used by every weapon
    
    private void Start() 
    {
        // A component missing from this GameObject leaves its field null.
        MovementComponent = GetComponent<ArrowKeyMovement>();
        rb = GetComponent<Rigidbody>();
        LinkSpriteRenderer = GetComponent<SpriteRenderer>();
        inventory = GetComponent<HasInventory>();
        health=GetComponent<HasHealth>();
    }

    /// <summary>
    /// The parameters shadow the fields of the same names, so the arguments passed in are used; an
    /// unmatched direction leaves the sprite unchanged.
    /// </summary>
    public void GetLinkSpriteThrust(SpriteRenderer LinkSpriteRenderer, ArrowKeyMovement MovementComponent)
    {
        if (ArrowKeyMovement.current_direction == "up")
        {
            LinkSpriteRenderer.sprite = MovementComponent.walkUpSprites[0];
        }
        else if (ArrowKeyMovement.current_direction == "down")
        {
            LinkSpriteRenderer.sprite = MovementComponent.walkDownSprites[0];
        }
        else if (ArrowKeyMovement.current_direction == "left")
        {
            LinkSpriteRenderer.sprite = MovementComponent.walkLeftSprites[0];
        }
        else if (ArrowKeyMovement.current_direction == "right")
        {
            LinkSpriteRenderer.sprite = MovementComponent.walkRightSprites[0];
        }
    }

    public void GetLinkSpriteStopThrust(SpriteRenderer LinkSpriteRenderer, ArrowKeyMovement MovementComponent)
    {

        if (ArrowKeyMovement.current_direction == "up")
        {
            LinkSpriteRenderer.sprite = MovementComponent.walkUpSprites[1];
        }
        else if (ArrowKeyMovement.current_direction == "down")
        {
            LinkSpriteRenderer.sprite = MovementComponent.walkDownSprites[1];
        }
        else if (ArrowKeyMovement.current_direction == "left")
        {
            LinkSpriteRenderer.sprite = MovementComponent.walkLeftSprites[1];
        }
        else if (ArrowKeyMovement.current_direction == "right")
        {
            LinkSpriteRenderer.sprite = MovementComponent.walkRightSprites[1];
        }
    }
}
