/*
 * Plays the "Show" animation when this drop touches anything, then after 0.8 seconds hands itself
 * back to the FireDropProp pool on a parent, which hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireDropItem : MonoBehaviour
{

    public Animator animator;

    FireDropProp dropProp;
      
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        // Searched upward, so the drop must sit under a FireDropProp.
        dropProp = GetComponentInParent<FireDropProp>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        animator.Play("Show");
        StartCoroutine(HideByTime());
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        animator.Play("Show");
        StartCoroutine(HideByTime());
    }

    public IEnumerator HideByTime()
    {
        yield return new WaitForSeconds(.8f);
        dropProp.Push(this);
    }


}
