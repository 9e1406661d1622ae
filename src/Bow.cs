using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Fires an arrow with Z at a cost of one rupee, freezing the player for 0.3 seconds.
/// </summary>
public class Bow : WeaponUtils
{
    public GameObject bow_prefab;
    public GameObject arrow_prefab;
    public List<Sprite> bowSprites;   // bow sprites for right, left, up, down
    public List<Sprite> arrowSprites; // arrow sprites for right, left, up, down

    void Update()
    {
        //player casts bow; while an arrow or bullet is alive the new arrow would be refused, so
        //the bow waits and no rupee is spent
        if(Input.GetKeyDown(KeyCode.Z) && ArrowKeyMovement.controlsOn && !isUsingWeapon
         && inventory.GetRupees() > 0 && ArrowControl.InstanceArrow == null && BulletControl.InstanceBullet == null){
          StartCoroutine(RenderWeapon());
          inventory.AddRupees(-1);
        }
    }

    public IEnumerator RenderWeapon(){
        // Set first so a second press during the 0.3 seconds cannot fire again.
        isUsingWeapon = true;

        GameObject weapon = Instantiate(bow_prefab, transform.position, Quaternion.identity);

        //Disables player movement
        MovementComponent.enabled = false;

        GetLinkSpriteThrust(LinkSpriteRenderer, MovementComponent);
        AnimateBow(weapon);
        // Stops player drift while movement is disabled.
        rb.linearVelocity = Vector3.zero;   

        yield return new WaitForSeconds(0.3f);

        Destroy(weapon);
        GetLinkSpriteStopThrust(LinkSpriteRenderer, MovementComponent);

        //Re-enable player movement
        MovementComponent.enabled = true;
        isUsingWeapon = false;
    }


    /// <summary>
    /// Places the bow 0.6 units toward the facing direction and spawns the arrow there. List order
    /// is right, left, up, down and must match the sprite lists.
    /// </summary>
    public void AnimateBow(GameObject weapon){
        SpriteRenderer weaponSpriteRenderer = weapon.GetComponent<SpriteRenderer>();
        Transform weaponTransform = weapon.GetComponent<Transform>();

        //switch direction of sprite and weaponPosition according to direction
        if(ArrowKeyMovement.current_direction == "right"){

            //set sprite and sprite position
            Vector3 newPosition = transform.position + new Vector3(0.6f, 0, 0);
            weaponTransform.position = newPosition;
            weaponSpriteRenderer.sprite = bowSprites[0];

            //render the arrow
            GameObject arrow = Instantiate(arrow_prefab, newPosition, Quaternion.identity);
            AnimateArrow(arrow);


        }else if(ArrowKeyMovement.current_direction == "left"){
            //set sprite and sprite position
            Vector3 newPosition = transform.position + new Vector3(-0.6f, 0, 0);
            weaponTransform.position = newPosition;
            weaponSpriteRenderer.sprite = bowSprites[1];


            //render the arrow
            GameObject arrow = Instantiate(arrow_prefab, newPosition, Quaternion.identity);
            AnimateArrow(arrow);


        }else if(ArrowKeyMovement.current_direction == "up"){
            //set sprite and sprite position
            Vector3 newPosition = transform.position + new Vector3(0, 0.6f, 0);
            weaponTransform.position = newPosition;
            weaponSpriteRenderer.sprite = bowSprites[2];

            //render the arrow
            GameObject arrow = Instantiate(arrow_prefab, newPosition, Quaternion.identity);
            AnimateArrow(arrow);

        }else if(ArrowKeyMovement.current_direction == "down"){
            //set sprite and sprite position
            Vector3 newPosition = transform.position + new Vector3(0, -0.6f, 0);
            weaponTransform.position = newPosition;
            weaponSpriteRenderer.sprite = bowSprites[3];

            //render the arrow
            GameObject arrow = Instantiate(arrow_prefab, newPosition, Quaternion.identity);
            AnimateArrow(arrow);

        }
    }

    /// <summary>
    /// Arrow speed is 10 units per second along the facing axis; a missing component leaves the
    /// arrow still.
    /// </summary>
    private void AnimateArrow(GameObject arrow){
        if(arrow == null){
            return;
        }
        
        Rigidbody rb = arrow.GetComponent<Rigidbody>();
        SpriteRenderer renderer = arrow.GetComponent<SpriteRenderer>();
        
        if(rb == null || renderer == null){
            return;
        }

        //switch between arrow sprites and directions depending on where player used item
        if(ArrowKeyMovement.current_direction == "right"){
            renderer.sprite = arrowSprites[0];
            rb.linearVelocity = new Vector2(10f, 0);
        }else if(ArrowKeyMovement.current_direction == "left"){
            renderer.sprite = arrowSprites[1];
            rb.linearVelocity = new Vector2(-10f, 0);
        }else if(ArrowKeyMovement.current_direction == "up"){
            renderer.sprite = arrowSprites[2];
            rb.linearVelocity = new Vector2(0, 10f);
        }else if(ArrowKeyMovement.current_direction == "down"){
            renderer.sprite = arrowSprites[3];
            rb.linearVelocity = new Vector2(0, -10f);
        }
    }
}
