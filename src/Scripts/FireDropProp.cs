/*
 * Drops fire every three seconds from a stack-based pool. Items push themselves back after
 * landing. Each Pop either reactivates a pooled item at the template's position or instantiates a
 * new copy of the template under this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireDropProp : MonoBehaviour
{
    public GameObject dropObj;

    public Stack<FireDropItem> fireDropItems = new Stack<FireDropItem>();

    private void Start()
    {
        StartCoroutine(show());  
    }

    IEnumerator show()
    {
        while (true)
        {
            Pop();
            yield return new WaitForSeconds(3);
        }
    }

    public void Push(FireDropItem item)
    {
        item.gameObject.SetActive(false);
        fireDropItems.Push(item);
    }

    public void Pop()
    {
        if (fireDropItems.Count != 0)
        {
            FireDropItem item = fireDropItems.Pop();
            // Resetting to IDLE keeps a reused item from staying in its Show pose.
            item.animator.Play("IDLE");
            item.transform.position = dropObj.transform.position;
            item.gameObject.SetActive(true);
        }
        else
        {
            GameObject obj = Instantiate(dropObj, transform);
            obj.SetActive(true);
        }
    }
}
