/*
 * An enemy that sways sideways between its spawn point and half a unit to the right. Every
 * fireballDelay seconds it fires a volley of three fireballs aimed at the object tagged Player.
 */
using UnityEngine;

public class Dragon : MovementBase
{
    public float speed = 1.19f; // Speed of the dragon
    private Vector3 startPosition;
    private Vector3 endPosition;
    public GameObject fireballPrefab;
    public float fireballDelay = 7f;
    private float nextFireballTime;

    private GameObject player;

    void Start()
    {
        startPosition = transform.position;
        endPosition = startPosition + Vector3.right * 0.5f; // Change this to adjust the range of movement
        player = GameObject.FindWithTag("Player"); // Assuming player has the tag "Player"

    }

    void Update()
    {
        MoveBackAndForward();
        ShootFireballs();
    }


    private void MoveBackAndForward()
    {
        // PingPong turns elapsed time into a value that goes 0→1→0. With speed 1.19, each one-way
        // sweep takes about 0.84 s.
        float t = Mathf.PingPong(Time.time * speed, 1);
        transform.position = Vector3.Lerp(startPosition, endPosition, t);
    }

    private void ShootFireballs()
    {
        // nextFireballTime starts at 0, so the first volley fires on the first frame. After that,
        // volleys come every fireballDelay seconds (7 by default).
        if (Time.time >= nextFireballTime)
        {
            nextFireballTime = Time.time + fireballDelay;
            // The three shots spawn one unit left, at the centre and one unit right. Each is aimed
            // from its own spawn point, so the paths converge on the player.
            ShootFireball(Vector3.left);
            ShootFireball(Vector3.zero);
            ShootFireball(Vector3.right);
        }
    }

    private void ShootFireball(Vector3 offset)
    {
        if (player != null)
        {
            GameObject fb = Instantiate(fireballPrefab, transform.position + offset, Quaternion.identity);
            Vector3 direction = (player.transform.position - fb.transform.position).normalized;
            // Needs a Rigidbody on the prefab. The speed is a fixed 3 units/s toward where the
            // player was at spawn time.
            fb.GetComponent<Rigidbody>().linearVelocity = direction * 3.0f; // Adjust speed as needed
            fb.GetComponent<Rigidbody>().freezeRotation = true;
        }
    }
}
