/*
 * Ground sensor for its parent Player, which also presses switches. Entering or staying on a
 * Ground, Ladder, Box, Crystal, Iron or Board trigger, or on a collider whose parent's tag
 * contains "Player", sets isGround; entering also ends a jump animation. Leaving one of these
 * clears isGround only 0.2 seconds later. OPEN1 plates count occupants so they stay on until the
 * last one leaves, while OPEN2 switches toggle on every entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 角色是否可跳起的开关
/// </summary>
public class PlayerIsCanJump : MonoBehaviour
{
    Player player;
    GameUI gameUI;

    // Start is called before the first frame update
    void Start()
    {
        gameUI = FindObjectOfType<GameUI>();
        player = GetComponentInParent<Player>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Ground") ||
            collision.tag.Equals("Ladder") ||
            collision.tag.Equals("Box") ||
            collision.tag.Equals("Crystal") ||
            collision.transform.parent.tag.Contains("Player") ||
            collision.tag.Equals("Iron") ||
            collision.tag.Equals("Board"))
        {
            player.isGround = true;
            if (player.playerType == PlayerType.RED)
            {
                if (player.animator.GetCurrentAnimatorStateInfo(0).IsName("RedJump"))
                {
                    player.animator.Play("RedIDLE");
                }
            }
            else
            {
                if (player.animator.GetCurrentAnimatorStateInfo(0).IsName("BlueJump"))
                {
                    player.animator.Play("BlueIDLE");
                }
            }
        }
        //开启
        if (collision.tag.Equals("OPEN1"))
        {
            OpenProp1 tempOP1 = collision.transform.GetComponentInParent<OpenProp1>();
            tempOP1.Show(true);
            // Counts bodies on the plate: with both players on it curCount is 2, and when one
            // leaves it drops to 1 and the plate stays shown.
            tempOP1.curCount++;
            print(tempOP1.curCount);
        }
        if (collision.tag.Equals("OPEN2"))
        {
            print(collision.gameObject.name);
            OpenProp2 tempOP2 = collision.transform.GetComponentInParent<OpenProp2>();
            // Each entry flips the state, so stepping on twice returns the switch to where it
            // started.
            tempOP2.Show(!tempOP2.curState);
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag.Equals("Ground") ||
           collision.tag.Equals("Ladder") ||
           collision.tag.Equals("Box") ||
           collision.tag.Equals("Crystal") ||
           collision.transform.parent.tag.Contains("Player") ||
           collision.tag.Equals("Iron") ||
           collision.tag.Equals("Board"))
        {
            // Stay keeps raising isGround, so after leaving one surface while still touching
            // another, the delayed clear is undone on the next physics step.
            player.isGround = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("Ground") ||
          collision.tag.Equals("Ladder") ||
          collision.tag.Equals("Box") ||
          collision.tag.Equals("Crystal") ||
          collision.transform.parent.tag.Contains("Player") ||
          collision.tag.Equals("Iron") ||
          collision.tag.Equals("Board"))
        {
            // The 0.2-second delay lets a jump still start just after walking off an edge.
            StartCoroutine(nextToJump());
        }
        ///<summary>
        ///关闭开关1
        ///</summary>
        if (collision.tag.Equals("OPEN1"))
        {
            OpenProp1 tempOP1 = collision.transform.GetComponentInParent<OpenProp1>();

            tempOP1.curCount--;
            if (tempOP1.curCount <= 0)
            {
                tempOP1.Show(false);
            }
        }
    }
    IEnumerator nextToJump()
    {
        yield return new WaitForSeconds(0.2f);
        player.isGround = false;
    }
}
