/*
 * Controls one of two colored characters, RED or BLUE, through its parent's Rigidbody2D and
 * Animator, and chooses every animation name by playerType. Move and Jump set velocity from
 * GameUI's MoveMax and JumpUpMax. Jump needs isGround, which PlayerIsCanJump raises. isCanDie and
 * isVic are shared with PlayerBase, which clears the first before each death and sets the second
 * at the door. Every action returns early once rigidbody2.simulated is false.
 */
using UnityEngine;



public class Player : MonoBehaviour
{
    [HideInInspector]
    public GameUI gameUI;
    public SpriteRenderer curArrow;
    [SerializeField]
    public PlayerType playerType;
    [HideInInspector]
    public Animator animator;
    [HideInInspector]
    public Rigidbody2D rigidbody2;
    /// <summary>
    /// faceRight is set to 1 by moving right and to -1 by moving left.
    /// </summary>
    [HideInInspector]
    /// <summary>
    /// 相对于当前朝向，1表示相同，-1表示相反
    /// </summary>
    public int faceRight;
    /// <summary>
    /// 是否允许死亡
    /// 在播放死亡动画时，由于不会及时渲染，导致可能多次死亡结算
    /// </summary>
    public bool isCanDie;

    /// <summary>
    /// 是否落地
    /// </summary>
    public bool isGround;

    [HideInInspector]
    public bool isVic;
    private void Awake()
    {
        gameUI = FindObjectOfType<GameUI>();
        animator = GetComponentInParent<Animator>();
        rigidbody2 = GetComponentInParent<Rigidbody2D>();
    }
    void Start()
    {
        if (playerType == PlayerType.RED)
        {
            animator.Play("RedIDLE");
        }
        else
        {
            animator.Play("BlueIDLE");
        }
        isCanDie = true;
    }
    /// <summary>
    /// 表示跳跃动
    /// </summary>
    public void Jump()
    {
        if (!rigidbody2.simulated)
        {
            return;
        }
        if (isGround)
        {
            // Cleared before the velocity change, so further calls cannot jump again until ground
            // is detected.
            isGround = false;
            // Replaces the whole velocity, so any horizontal speed is zeroed at takeoff.
            rigidbody2.velocity = Vector2.up * gameUI.JumpUpMax;
            if (playerType == PlayerType.RED)
            {
                SoundManager.Instance.overridePlayOneShot(SoundType.RedJUMP);
                // The jump animation starts only from idle; a walking character jumps without
                // switching animation.
                if (animator.GetCurrentAnimatorStateInfo(0).IsName("RedIDLE"))
                {
                    animator.Play("RedJump");
                }
            }
            else
            {
                SoundManager.Instance.overridePlayOneShot(SoundType.BlueJUMP);
                if (animator.GetCurrentAnimatorStateInfo(0).IsName("BlueIDLE"))
                {
                    animator.Play("BlueJump");
                }
            }
        }
    }
    /// <summary>
    /// 表示动画正在播放，还没播放完，只有播放完成之后才能够播放下一个动画
    /// </summary>
    public void Move(bool right)
    {
        if (!rigidbody2.simulated)
        {
            return;
        }
        if (playerType == PlayerType.RED)
        {
            // MoveOnce runs only when the walk animation is not already playing, so the click
            // sound and sprite flip happen once per walk rather than on every call.
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("RedWalk"))
            {
                MoveOnce(right);
            }
        }
        else
        {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("BlueWalk"))
            {
                MoveOnce(right);
            }
        }
        if (right)
        {
            faceRight = 1;
            // Keeps the vertical speed so that moving does not cancel a jump or a fall.
            rigidbody2.velocity = new Vector2(Vector2.right.x * gameUI.MoveMax, rigidbody2.velocity.y);
        }
        else
        {
            faceRight = -1;
            rigidbody2.velocity = new Vector2(Vector2.left.x * gameUI.MoveMax, rigidbody2.velocity.y);
        }
    }
    /// <summary>
    /// 表示动作只进行一次，动画播放完毕后，停顿在最后一帧
    /// </summary>
    public void MoveOnce(bool right)
    {
        if (!rigidbody2.simulated)
        {
            return;
        }
        SoundManager.Instance.overridePlayOneShot(SoundType.CLICK);
        if (playerType == PlayerType.RED)
        {
            animator.Play("RedWalk");
        }
        else
        {
            animator.Play("BlueWalk");
        }
        int temp = right ? 1 : -1;
        Vector2 vector2 = transform.localScale;
        // Moving right multiplies x by 1 and leaves it as it is; moving left negates it, so a
        // scale of 1 becomes -1 and the sprite mirrors.
        transform.localScale = new Vector2(vector2.x * temp, vector2.y);

    }
    /// <summary>
    /// 重置为站立状态
    /// </summary>
    public void ResetToIDLE()
    {
        if (!rigidbody2.simulated)
        {
            return;
        }
        rigidbody2.velocity = new Vector2(0, rigidbody2.velocity.y);
        if (playerType == PlayerType.BLUE)
        {
            animator.Play("BlueIDLE");
        }
        else
        {
            animator.Play("RedIDLE");
        }
        Vector2 vector2 = transform.localScale;

        // Absolute values restore the right-facing scale, whatever MoveOnce flipped.
        transform.localScale = new Vector2(Mathf.Abs(vector2.x), Mathf.Abs(vector2.y));
    }
    /// <summary>
    /// 隐藏当前玩家
    /// </summary>
    public void OnHide()
    {
        gameObject.SetActive(false);
    }
}
