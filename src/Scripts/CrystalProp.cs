/*
 * Colored crystal that tags its child collider "Crystal" at start so players detect it; PlayerBase
 * reads isDes and CurColor to decide whether Show plays.
 */
using UnityEngine;

public class CrystalProp : MonoBehaviour
{
    Animator animator;
    public bool isDes;

    public curColor CurColor;
    public enum curColor
    {
        RED,
        BLUE
    }
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        GetComponentInChildren<BoxCollider2D>().gameObject.tag = "Crystal";
    }

    public void Show()
    {
        animator.Play("Show");
    }
}
