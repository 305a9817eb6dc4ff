/*
 * Crate that can float and that acts on nearby props. It holds an OPEN1 switch on while
 * overlapping it and turns the switch off on leaving. It hands any bullet that hits it to the
 * owning BulletProp, which removes the bullet after one second. isfloating also plays the "box"
 * animation and lets PlayerBase carry players standing on the crate.
 */
using UnityEngine;

public class Box : MonoBehaviour
{
    Animator animator;
    public bool isfloating;
    private void Awake()
    {
        animator = GetComponent<Animator>();
    }
    // Start is called before the first frame update
    void Start()
    {
        if (isfloating)
        {
            animator.Play("box");
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("OPEN1"))
        {
            collision.transform.GetComponentInParent<OpenProp1>().Show(true);
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        // Stay repeats Show(true) on every physics step while the box rests on the switch.
        if (collision.tag.Equals("OPEN1"))
        {
            collision.transform.GetComponentInParent<OpenProp1>().Show(true);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {

        if (collision.tag.Equals("OPEN1"))
        {
            collision.transform.GetComponentInParent<OpenProp1>().Show(false);
        }
    }
    /// <summary>
    /// 激光子弹
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Bullet"))
        {
            collision.gameObject.GetComponentInParent<BulletProp>().Hide(collision.gameObject, 1);
        }
    }
}
