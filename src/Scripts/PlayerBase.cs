/*
 * Handles the character body's contacts and triggers for its parent Player. Deaths come from Death
 * contacts or triggers, from Drop and Bullet contacts, and from triggers of the opposite color.
 * Each death clears isCanDie before calling GameUI.OnRevive, so overlapping Enter and Stay
 * callbacks report one death. Floating boxes and ladders take the player as a child while touched,
 * and crystals react to a matching color. Keys advance the level task, and the door takes in each
 * player once the task is done, granting the reward when both are inside.
 */
using UnityEngine;

public class PlayerBase : MonoBehaviour
{
    private Player player;

    void Start()
    {
        player = GetComponentInParent<Player>();
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // isCanDie is cleared first, so further callbacks do nothing until it is set again.
        if (collision.gameObject.tag.Equals("Death") && player.isCanDie)
        {
            player.isCanDie = false;
            player.gameUI.OnRevive(player);
        }
        if (collision.gameObject.tag.Equals("Drop"))
        {
            print("Death");
            if (player.isCanDie)
            {
                player.isCanDie = false;
                player.gameUI.OnRevive(player);
            }
        }

        // 失败
        if (collision.gameObject.tag.Equals("Bullet") && player.isCanDie)
        {
            player.isCanDie = false;
            player.gameUI.OnRevive(player);
        }

        if (collision.gameObject.tag.Equals("Box"))
        {
            // Only floating boxes carry the player; a box with no Box component on itself or a
            // parent, or one that is not floating, is ignored.
            if (collision.transform.GetComponentInParent<Box>() && collision.transform.GetComponentInParent<Box>().isfloating)
            {
                // Parenting to the moving object makes the player ride along with it.
                player.transform.SetParent(collision.transform);
            }
        }

        if (collision.gameObject.tag.Equals("Ladder"))
        {
            player.transform.SetParent(collision.transform);
        }
        if (collision.gameObject.tag.Equals("Crystal"))
        {
            var tempCrystalProp = collision.transform.GetComponentInParent<CrystalProp>();
            // Only crystals with isDes react, and only to the player of the same color: a RED
            // player on a RED crystal plays Show, a BLUE player does not.
            if (tempCrystalProp.isDes)
            {
                // 本身是红色
                if (player.playerType == PlayerType.RED)
                {
                    if (tempCrystalProp.CurColor == CrystalProp.curColor.RED)
                    {
                        tempCrystalProp.Show();
                    }
                }
                else
                {
                    if (tempCrystalProp.CurColor == CrystalProp.curColor.BLUE)
                    {
                        tempCrystalProp.Show();
                    }
                }
            }
        }
    }
    private void OnCollisionStay2D(Collision2D collision)
    {
        // Stay repeats the Death check, so a player still touching a hazard when isCanDie becomes
        // true dies then.
        if (collision.gameObject.tag.Equals("Death") && player.isCanDie)
        {
            player.isCanDie = false;
            player.gameUI.OnRevive(player);
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Box"))
        {
            if (collision.transform.GetComponentInParent<Box>() && collision.transform.GetComponentInParent<Box>().isfloating)
            {
                // Returns the player to the map root on leaving the carrier.
                player.transform.SetParent(player.gameUI.map.transform);
            }
        }
        if (collision.gameObject.tag.Equals("Ladder"))
        {
            player.transform.SetParent(player.gameUI.map.transform);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        /// <summary>
        /// 着陆
        /// </summary>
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
        // 掉落死亡
        if (collision.tag.Equals("Death"))
        {
            print("Death");
            if (player.isCanDie)
            {
                player.isCanDie = false;
                player.gameUI.OnRevive(player);
            }
        }

        //掉落死亡 区分红色、蓝色
        if (player.playerType == PlayerType.RED)
        {
            if (collision.tag.Equals("DeathBlue"))
            {
                print("Death");
                if (player.isCanDie)
                {
                    player.isCanDie = false;
                    player.gameUI.OnRevive(player);
                }
            }
        }
        else
        {
            if (collision.tag.Equals("DeathRed"))
            {
                print("Death");
                if (player.isCanDie)
                {
                    player.isCanDie = false;
                    player.gameUI.OnRevive(player);
                }
            }
        }
        /// <summary>
        /// 收集key，任务达成则开启出口  两个角色之间相互独立
        /// </summary>
        if (collision.tag.Equals("Key"))
        {
            print("Key");
            // Deactivated so it stops triggering, which means each key is counted once.
            collision.gameObject.SetActive(false);
            SoundManager.Instance.overridePlayOneShot(SoundType.DIAMOND);
            // UpdateCurTasks runs before IsCurTaskOver so that the key just collected is included
            // in the check.
            player.gameUI.UpdateCurTasks();
            if (player.gameUI.IsCurTaskOver())
            {
                SoundManager.Instance.overridePlayOneShot(SoundType.OpenDoor);
                player.gameUI.Door.Play("door");
                // The exit arrow appears after a delay of 1, after the door animation has started.
                player.gameUI.DelayMethod(player.gameUI.ShowArrow, 1);
            }
        }
        //进入出口
        if (collision.tag.Equals("Door"))
        {
            print("Door");

            // While the revive panel is up, the door is ignored, so a dying player cannot finish
            // the level.
            if (player.gameUI.Revive.activeInHierarchy)
            {
                return;
            }

            if (player.gameUI.IsCurTaskOver())
            {
                if (player.playerType == PlayerType.RED)
                {
                    // If this player is the one currently controlled, Swap is called before the
                    // player is locked in the door.
                    if (player.gameUI.curPlayer.playerType == PlayerType.RED)
                    {
                        player.gameUI.Swap();
                    }
                    player.isVic = true;
                    // Turning off physics stops movement and, through Player's early returns, all
                    // further input for this character.
                    player.rigidbody2.simulated = false;
                    player.transform.SetParent(collision.transform);
                    // Placed 0.15 above the door's origin, in the door's local space.
                    player.transform.localPosition = new Vector2(0, 0.15f);
                    player.animator.Play("RedVic");
                    SoundManager.Instance.overridePlayOneShot(SoundType.VIC);
                }
                else
                {
                    if (player.gameUI.curPlayer.playerType == PlayerType.BLUE)
                    {
                        player.gameUI.Swap();
                    }
                    player.isVic = true;
                    player.rigidbody2.simulated = false;
                    player.transform.SetParent(collision.transform);
                    player.transform.localPosition = new Vector2(0, 0.15f);
                    player.animator.Play("BlueVic");
                    SoundManager.Instance.overridePlayOneShot(SoundType.VIC);
                }
                // Both flags must be set: the first player to arrive waits, and the second arrival
                // schedules OnReward after a delay of 1.
                if (player.gameUI.playerBlue.isVic && player.gameUI.playerRed.isVic)
                {
                    player.gameUI.DelayMethod(player.gameUI.OnReward, 1);
                }
            }
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        // Same door handling as on enter, so a player already standing in the doorway is taken in
        // as soon as the last key completes the task.
        if (collision.tag.Equals("Door"))
        {
            print("Door"); if (player.gameUI.Revive.activeInHierarchy)
            {
                return;
            }
            if (player.gameUI.IsCurTaskOver())
            {
                if (player.playerType == PlayerType.RED)
                {
                    if (player.gameUI.curPlayer.playerType == PlayerType.RED)
                    {
                        player.gameUI.Swap();
                    }
                    player.isVic = true;
                    player.rigidbody2.simulated = false;
                    player.transform.SetParent(collision.transform);
                    player.transform.localPosition = new Vector2(0, 0.15f);
                    player.animator.Play("RedVic");
                    SoundManager.Instance.overridePlayOneShot(SoundType.VIC);
                }
                else
                {
                    if (player.gameUI.curPlayer.playerType == PlayerType.BLUE)
                    {
                        player.gameUI.Swap();
                    }
                    player.isVic = true;
                    player.rigidbody2.simulated = false;
                    player.transform.SetParent(collision.transform);
                    player.transform.localPosition = new Vector2(0, 0.15f);
                    player.animator.Play("BlueVic");
                    SoundManager.Instance.overridePlayOneShot(SoundType.VIC);
                }
                if (player.gameUI.playerBlue.isVic && player.gameUI.playerRed.isVic)
                {
                    player.gameUI.DelayMethod(player.gameUI.OnReward, 1);
                }
            }
        }

        // 掉落死亡
        if (collision.tag.Equals("Death"))
        {
            print("Death");
            if (player.isCanDie)
            {
                player.isCanDie = false;
                player.gameUI.OnRevive(player);
            }
        }
        //掉落死亡 区分红色、蓝色
        if (player.playerType == PlayerType.RED)
        {
            if (collision.tag.Equals("DeathBlue"))
            {
                print("Death");
                if (player.isCanDie)
                {
                    player.isCanDie = false;
                    player.gameUI.OnRevive(player);
                }
            }
        }
        else
        {
            if (collision.tag.Equals("DeathRed"))
            {
                print("Death");
                if (player.isCanDie)
                {
                    player.isCanDie = false;
                    player.gameUI.OnRevive(player);
                }
            }
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {

    }
}
