/*
 * Switches a ragdoll by held keys: J stops the animator and turns gravity on through the
 * hierarchy, and K reverses this and plays Idle.
 */
using UnityEngine;

public class TestRagdoll : MonoBehaviour
{
    public Rigidbody body;
    Animator animator;
    void Start()
    {
        animator = GetComponentInChildren<Animator>();
        // Gravity starts off so the bodies do not fall while animated.
        HelpUtil.SetGravityRecursively(transform, false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.J))
        {
            Debug.Log("xd");
            animator.enabled = false;
            HelpUtil.SetGravityRecursively(transform, true);
        }
        if (Input.GetKey(KeyCode.K))
        {
            HelpUtil.SetGravityRecursively(transform, false);
            animator.enabled = true;
            animator.Play("Idle");
        }
        // GetKey is true on every frame the key is held, so F adds an upward impulse each frame.
        if (Input.GetKey(KeyCode.F))
        {
            Debug.Log("xx");
            body.AddForce(1000 * Vector3.up, ForceMode.Impulse);
        }
    }
}
