/*
 * Runs a one-shot finish button. When an object tagged Player enters, it shows the pressed sprite,
 * spawns a line of randomly chosen items, and starts a celebration on the player's sprite. After
 * half a second the button hides itself and disables its collider. Then it alternates two
 * celebration sprites five times before setting a fixed final sprite.
 */
using System.Collections;
using System.Collections.Generic;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.UI;

public class EndButton : MonoBehaviour
{
    public GameObject[] spawnableItems; // List of items (e.g., coins, power-ups)
    public int numberOfItems = 4; // How many items to spawn
    public float spacing = 1.5f; // Distance between items
    public Transform spawnPoint; // Where the line should start

    private bool isActivated = false;
    public Sprite celebrate1;
    public Sprite celebrate2;
    public Sprite original;

    private SpriteRenderer playerSpriteRenderer; // Reference to the player's SpriteRenderer
    public Sprite[] button_sprites;
    bool is_pressed = false;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !isActivated && is_pressed == false)
        {
            PressButton();

            // Both isActivated and is_pressed are set on the first entry, so later entries do
            // nothing.
            isActivated = true; // Prevent multiple triggers
            playerSpriteRenderer = other.GetComponent<SpriteRenderer>();

            if (playerSpriteRenderer != null)
            {
                StartCoroutine(ChangePlayerSprite()); // Start the coroutine
            }

            SpawnItems(); // Spawn items in a vertical line
        }

    }

    void PressButton()
    {
        is_pressed = true;
        GetComponent<SpriteRenderer>().sprite = button_sprites[1];

        AudioSource.PlayClipAtPoint(GameController.Instance.push_button_sound, Camera.main.transform.position);
        
    }


    void SpawnItems()
    {
        if (spawnPoint == null)
        {
            // Falling back to the button's own transform makes the line start at the button.
            spawnPoint = transform; // Default to button's position
        }

        Vector3 direction = spawnPoint.up; // Change to .right for horizontal spawn
        Vector3 startPos = spawnPoint.position;

        for (int i = 0; i < numberOfItems; i++)
        {
            // The integer overload of Random.Range excludes the upper bound, so for a non-empty
            // array the index is always in range.
            int randomIndex = Random.Range(0, spawnableItems.Length);
            // Items are spaced along the spawn point's up axis. With spacing 1.5, the fourth item
            // (i = 3) sits 4.5 units from the start.
            Vector3 spawnPosition = startPos + (direction * spacing * i);
            Instantiate(spawnableItems[randomIndex], spawnPosition, Quaternion.identity);
        }
    }

    IEnumerator ChangePlayerSprite()
    {
        yield return new WaitForSeconds(.5f);
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<SpriteRenderer>().enabled = false;

        // Each pass lasts 0.5 seconds, so the celebration runs 2.5 seconds after the first
        // half-second wait.
        for (int i = 0; i < 5; i++)
        {
            playerSpriteRenderer.sprite = celebrate1;
            yield return new WaitForSeconds(.25f);
            playerSpriteRenderer.sprite = celebrate2;
            yield return new WaitForSeconds(.25f);
        }


        // The player ends on the inspector-set original sprite, not on whatever sprite it showed
        // before.
        playerSpriteRenderer.sprite = original;
    }
}
