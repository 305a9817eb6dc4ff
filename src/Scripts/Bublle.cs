/*
 * Bubble that rises at a constant 1.5 units per second. Touching a wall-named object, or anything
 * tagged Box, Ladder or Crystal, plays its Hide animation and stops it; Ondes destroys the object.
 */
using UnityEngine;

public class Bublle : MonoBehaviour
{
    Animator animator;
    Rigidbody2D rigidbody2;
    float v = 1.5f;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        rigidbody2 = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        // Overwrites both velocity components on every step, so the bubble moves only straight up.
        rigidbody2.velocity = Vector2.up * v;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.gameObject.name.Contains("wall"))
        {
            animator.Play("Hide");
            v = 0;
        }
        if (collision.gameObject.tag.Equals("Box"))
        {
            animator.Play("Hide");
            v = 0;
        }
        if (collision.gameObject.tag.Equals("Ladder"))
        {
            animator.Play("Hide");
            v = 0;
        }
        if (collision.gameObject.tag.Equals("Crystal"))
        {
            animator.Play("Hide");
            v = 0;
        }
    }
    public void Ondes()
    {
        Destroy(gameObject);
    }
}
