/*
 * Rolls a rigidbody by adding input-scaled acceleration to its velocity each frame and keeps it on
 * its Z plane. It passes every collision it enters to each registered callback, in list order.
 */
using UnityEngine;
using System.Collections.Generic;

public class EECS494FunBallController : MonoBehaviour
{
    public List<VoidFunctionCollisionParam> collision_callbacks = new List<VoidFunctionCollisionParam>();
    public float acceleration = 1f;

    private Rigidbody rb;


    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Start()
    {
        // Assigning constraints replaces any set in the editor, so only the Z position stays
        // frozen.
        GetComponent<Rigidbody>().constraints =
            RigidbodyConstraints.FreezePositionZ;
    }

    void Update()
    {
        // Scaling by deltaTime keeps the speed gained per second the same at any frame rate.
        rb.linearVelocity +=
            new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"))
            * acceleration * Time.deltaTime;
    }

    void OnCollisionEnter(Collision collision)
    {
        foreach (VoidFunctionCollisionParam callback in collision_callbacks)
        {
            callback(collision);
        }
    }

    public delegate void VoidFunctionCollisionParam(Collision coll);
}
