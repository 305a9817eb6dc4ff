/*
 * Runs a level scene. It derives the level number from the scene name, sets up the two players and
 * the HUD, and turns keyboard and on-screen button input into moves for whichever player is
 * current. Input also starts LevelStar's timer on the same object, and a win hands the elapsed
 * time to LevelStar for star scoring. Progress, coins and stamina go through DataManager, and
 * rewarded actions pass a callback to SDKManager.OnADClick. Pausing sets Time.timeScale to 0; the
 * methods that close the shop or pause panel, or that load another scene, set it back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameUI : MonoBehaviour
{
    [HideInInspector]
    public GameObject map;
    [HideInInspector]
    public int curLvl;
    public Text LevelTips;
    public string[] leveltips;

    public Text taskText;
    public Image SwapImage;
    public Sprite[] SwapSprites;
    public GameObject SkipButton;

    public GameObject LifeShop;
    public GameObject CoinShop;
    public GameObject Pause;
    public GameObject Vic;
    public GameObject Lose;
    public GameObject Revive;
    public Text ReviveText;

    public GameObject Reward;

    public Image BG;
    public Animator Door;
    public Player playerBlue;
    public Player playerRed;
    /// <summary>
    /// The player that input is routed to; CameraFollow also reads it every frame.
    /// </summary>
    public Player curPlayer;

    public float JumpUpMax;
    public float MoveMax;

    public ButtonHeld rightHeld;
    public ButtonHeld leftHeld;
    public ButtonHeld jumpHeld;


    void Awake()
    {
        //根据SceneManager获得缩放后的地图             
        map = GameObject.Find("Map_" + int.Parse(SceneManager.GetActiveScene().name.Split('_')[1]));
        // Scene names must look like prefix_N with an integer N, so a scene named "Level_7" finds
        // "Map_7". Any other form makes int.Parse throw, and if Map_N is absent, map is null and
        // this line throws.
        map.transform.localScale = new Vector2(1.5f, 1.5f); 
    }


    // Start is called before the first frame update
    void Start()
    {
        InitUIDetails();
        InitPlayers();
        InitUITasks();
        SDKManager.Instance.ActiveBanner(true);//主菜单打开banner
    }
    private void OnDisable()
    {
        SDKManager.Instance.ActiveBanner(false);//banner关闭
    }
    /// <summary>
    /// 初始化细节
    /// </summary>
    private void InitUIDetails()
    {
        curLvl = int.Parse(SceneManager.GetActiveScene().name.Split('_')[1]);
        // Levels 20 and up hide the skip button, so level 19 still shows it.
        if (curLvl>=20)
        {
            SkipButton.SetActive(false);
        }
        else
        {
            SkipButton.SetActive(true);
        }
        // leveltips is indexed by level number and needs at least curLvl + 1 entries. Literal
        // backslash-n sequences typed in the Inspector become real line breaks.
        LevelTips.text = leveltips[curLvl].Replace("\\n", "\n");
        LevelTips.gameObject.SetActive(true);
    }
    /// <summary>
    /// 初始化Task
    /// </summary>
    private void InitUITasks()
    {
        // The HUD text holds the number of active objects tagged Key. IsCurTaskOver reads this
        // text back, so the count is only as fresh as the last UpdateCurTasks call.
        taskText.text = GameObject
            .FindGameObjectsWithTag("Key")
            .Length.ToString();
    }

    public void UpdateCurTasks()
    {
        InitUITasks();
    }

    /// <summary>
    /// 当前任务完成情况
    /// </summary>
    public bool IsCurTaskOver()
    {
        // Compares the displayed text rather than recounting: once the last key is gone and
        // UpdateCurTasks has run, the text is "0" and this returns true.
        if(taskText.text.Equals("0"))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 通过广告增加体力值
    /// </summary>
    public void AddLifeByad()
    {
        // The reward is granted only inside the callback handed to SDKManager; this method changes
        // no data itself.
        SDKManager.Instance.OnADClick(AddLifeByadCallback);
    }


    void AddLifeByadCallback()
    {
        // Adds 60 stamina with no cap, then closes both shop panels and resumes time through
        // CloseAdd.
        DataManager.Instance.curLife += 60;
        FindObjectOfType<ShowTips>().ShowMessage("获得60体力");
        CloseAdd();
    }

    /// <summary>
    /// 通过广告增加金币
    /// </summary>
    public void AddCoinByad()
    {
        SDKManager.Instance.OnADClick(AddCoinByadCallback);
    }


    void AddCoinByadCallback()
    {
        // Adds 200 coins, following the same flow as the stamina reward.
        DataManager.Instance.curCoin += 200;
        FindObjectOfType<ShowTips>().ShowMessage("获得200金币");
        CloseAdd();
    }

    /// <summary>
    /// 关闭exit
    /// </summary>
    public void CloseAdd()
    {
        CoinShop.SetActive(false);
        LifeShop.SetActive(false);
        Time.timeScale = 1;
    }

    /// <summary>
    /// 开始暂停Pause
    /// </summary>
    public void Pausem()
    {
        SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 1001, "");//prepare
        // At 0, physics, WaitForSeconds waits, LevelStar's timer and DelayMethod all stall until
        // timeScale is restored.
        Time.timeScale = 0;
        Pause.SetActive(true);
    }
    /// <summary>
    /// 退出暂停
    /// </summary>
    public void UnPausem()
    {
        SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 2, "");

        Time.timeScale = 1;
        Pause.SetActive(false);
    }


    /// <summary>
    /// 回主菜单
    /// </summary>
    public void Home()
    {
        // timeScale is global and survives scene loads, so it is restored before leaving the
        // level.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        SceneManager.LoadScene("Main");

    }
    /// <summary>
    /// 重玩关卡使用金币
    /// </summary>
    public void Replay()
    {

        SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 2, "");//charge



        // A replay costs 50 coins. With 49, the coin shop opens and nothing else happens; with 50,
        // the balance drops to 0 and the current scene reloads.
        if (DataManager.Instance.curCoin < 50)
        {
            CoinShop.gameObject.SetActive(true);
        }
        else
        {
            DataManager.Instance.curCoin -= 50;
            FindObjectOfType<ShowTips>().ShowMessage("金币-50");
            if (Time.timeScale == 0)
            {
                Time.timeScale = 1;
            }
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }


    /// <summary>
    /// 进入下一关需要观看视频
    /// </summary>
    public void NextByAd()
    {
        SDKManager.Instance.OnADClick(NextByAdCallBack);
    }


    /// <summary>
    /// 正常进入下一关，需要看事件,如果有体力直接入，如果没体力让他买体力
    /// </summary>
    public void NextWithAd()
    {
        SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 2, "");//分波次 charge
        // Only checks for at least 6 stamina here, then loads the next level through the same
        // method the rewarded path uses.
        if (DataManager.Instance.isHasLife)
        {
            NextByAdCallBack();
        }
        else
        {
            LifeShop.SetActive(true);
        }
    }
    /// <summary>
    /// 进入下一关
    /// </summary>
    public void NextByAdCallBack()
    {
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        DataManager.Instance.UpdateCurLvl(curLvl + 1);

        // Loads the next scene by build index, so level N+1 must follow level N in the build
        // settings.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    /// <summary>
    /// 完美通关后进入下一关
    /// </summary>
    public void NextFullLifeByAD()
    {
        SDKManager.Instance.OnADClick(NextFullLifeByADCallBack);
    }
    /// <summary>
    /// 完美通关后进入下一关
    /// </summary>
    public void NextFullLifeByADCallBack()
    {
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        // Grants 60 extra stamina, uncapped, before moving on.
        DataManager.Instance.addLife(60);
        DataManager.Instance.UpdateCurLvl(curLvl + 1);

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    /// <summary>
    /// 失败时的复活设置
    /// </summary>
    public void OnRevive(Player player)
    {
        SoundManager.Instance.overridePlayOneShot(SoundType.LOSE);
        Revive.SetActive(true);
        GetComponent<Revive>().StartCurRevive();
        // Stopping LevelStar's coroutines freezes the level timer. onStart stays true, so later
        // input does not restart it.
        GetComponent<LevelStar>().StopAllCoroutines();
        GetComponent<Revive>().curPlayer = player;
    }
    /// <summary>
    /// 每日奖励界面
    /// </summary>
    public void OnReward()
    {
        Reward.SetActive(true);
    }
    /// <summary>
    /// 胜利后的选择界面
    /// </summary>
    public void OnVic()
    {
        // Unlocks the next level before GmOvStart scores stars from the elapsed time.
        DataManager.Instance.UpdateCurLvl(curLvl + 1);
        Vic.SetActive(true);
        GetComponent<LevelStar>().GmOvStart();
        SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 1001, "");//success
    }

    /// <summary>
    /// 失败后的界面
    /// </summary>
    public void OnLose()
    {
        Lose.SetActive(true);
        SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 1001, "");//fail
    }

    /// <summary>
    /// 延迟的操作
    /// </summary>
    public void DelayMethod(System.Action action,float delay)
    {
        // Runs the action after delay seconds of scaled time, so it waits out a pause. The
        // coroutine ends if this GameObject is deactivated before then.
        StartCoroutine(IeDelayMethod(action, delay));
    }

    IEnumerator IeDelayMethod(System.Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        action.Invoke();
    }

    // Update is called once per frame
    void Update()
    {
        // On-screen buttons are handled first; the keyboard checks below can then add to or
        // override that frame's movement.
        Move();
        Jump();
        // Calls Jump on every frame the Up arrow is held, not just on the press.
        if (Input.GetKey(KeyCode.UpArrow))//这是控制跳的函数
        {
            curPlayer.Jump();
            GetComponent<LevelStar>().OnStartTimeCount();
        }

        // The first frame of a left or right press only starts the timer and returns, so movement
        // begins on the next frame and the checks below are skipped for this frame.
        if (Input.GetKeyDown(KeyCode.LeftArrow) == true)
        {
            GetComponent<LevelStar>().OnStartTimeCount();
            return;
        }
        if (Input.GetKeyDown(KeyCode.RightArrow) == true)
        {
            GetComponent<LevelStar>().OnStartTimeCount();
            return;
        }

        if (!Input.GetKey(KeyCode.RightArrow) && Input.GetKey(KeyCode.LeftArrow)==true)//这是左移控制
        {
            LeftMove();
            return;
        }
        if (!Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.RightArrow) == true)//这是右移控制
        {
            RightMove();
            return;
        }
        // Holding both arrows cancels out to idle.
        if(Input.GetKey(KeyCode.RightArrow) && Input.GetKey(KeyCode.LeftArrow))
        {
            RestCurPlayerToIdle();
            return;
        }
        // Because of the returns above, a release only reaches this point when the other arrow is
        // not held; releasing left while right is held goes to the RightMove branch instead.
        if(Input.GetKeyUp(KeyCode.LeftArrow))
        {
            RestCurPlayerToIdle();
            return;
        }
        if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            RestCurPlayerToIdle();
        }
    }
    /// <summary>
    /// 开始的时候获得当前的Playe
    /// </summary>
    void InitPlayers()
    {
        // Overwrites any Inspector references with tagged scene objects, so each of these tags
        // must be present in the scene or this throws.
        BG = GameObject.FindGameObjectWithTag("BackGround").GetComponent<Image>();
        Door = GameObject.FindGameObjectWithTag("Door").GetComponent<Animator>();
        playerBlue = GameObject.FindGameObjectWithTag("PlayerBlue").GetComponentInChildren<Player>();
        playerRed = GameObject.FindGameObjectWithTag("PlayerRed").GetComponentInChildren<Player>();
        // Blue always starts as the current player, with its arrow shown and the background tinted
        // blue.
        curPlayer = playerBlue;

        curPlayer.curArrow.gameObject.SetActive(true);
        playerRed.curArrow.gameObject.SetActive(false);

        BG.color = new Color(0.4f, 0.6f, 1, 1);
    }
    /// <summary>
    /// 开始的时候暂停等待
    /// </summary>
    public void ShowArrow()
    {
        Door.Play("arrow");
    }
    /// <summary>
    /// 交换玩家的操作
    /// </summary>
    public void Swap()
    {
        // The timer starts even when the swap is refused below.
        GetComponent<LevelStar>().OnStartTimeCount();


        // No swap happens while either player's Rigidbody2D is not simulated.
        if (playerBlue.rigidbody2.simulated == false || playerRed.rigidbody2.simulated == false)
        {
            return;
        }

        // The outgoing player is reset to idle unless its jump animation is playing, so a swap in
        // mid-jump lets that jump continue.
        if (curPlayer.playerType == PlayerType.BLUE)
        {
            if (!curPlayer.animator.GetCurrentAnimatorStateInfo(0).IsName("BlueJump"))
            {
                curPlayer.ResetToIDLE();
            }
        }
        else
        {
            if (!curPlayer.animator.GetCurrentAnimatorStateInfo(0).IsName("RedJump"))
            {
                curPlayer.ResetToIDLE();
            }
        }

        if (curPlayer.playerType == PlayerType.BLUE)
        {
            curPlayer = playerRed;
        }
        else
        {
            curPlayer = playerBlue;
        }
        // The background, swap icon and arrows follow the new player: SwapSprites[0] is for blue
        // and [1] for red, and only the current player's arrow stays visible.
        if (curPlayer.playerType == PlayerType.BLUE)
        {
            BG.color = new Color(0.4f, 0.6f, 1, 1);
            SwapImage.overrideSprite = SwapSprites[0];
            playerRed.curArrow.gameObject.SetActive(false);
        }
        else
        {
            BG.color = new Color(1, 0.4f, 0.4f, 1);
            SwapImage.overrideSprite = SwapSprites[1];
            playerBlue.curArrow.gameObject.SetActive(false);
        }
        curPlayer.curArrow.gameObject.SetActive(true);

    }

    public void Jump()
    {

        // jumpHeld stays DOWN until ButtonHeld promotes it to HELD after 0.3 s, so a press calls
        // Jump every frame in that window, about 18 calls at 60 fps. A shorter tap stops as soon
        // as RELEASE is set.
        if (jumpHeld.buttonType == ButtonType.DOWN)
        {
            GetComponent<LevelStar>().OnStartTimeCount();
            curPlayer.Jump();
        }
    }

    public void Move()
    {


        // A new press is turned into HELD at once and only starts the timer this frame, so
        // movement begins on the next frame. Right wins if both sides are pressed on the same
        // frame.
        if (rightHeld.buttonType == ButtonType.DOWN)
        {

            rightHeld.buttonType = ButtonType.HELD;
            GetComponent<LevelStar>().OnStartTimeCount();
            return;
        }
        else if (leftHeld.buttonType == ButtonType.DOWN)
        {
            leftHeld.buttonType = ButtonType.HELD;
            GetComponent<LevelStar>().OnStartTimeCount();
            return;
        }

        // Movement needs exactly one side held, and both held resets to idle; RELEASE causes no
        // action here.
        if (rightHeld.buttonType == ButtonType.HELD && leftHeld.buttonType != ButtonType.HELD)
        {
            RightMove();
            return;
        }
        else if (leftHeld.buttonType == ButtonType.HELD && rightHeld.buttonType != ButtonType.HELD)
        {
            LeftMove();
            return;
        }
        else if (leftHeld.buttonType == ButtonType.HELD && rightHeld.buttonType == ButtonType.HELD)
        {
            RestCurPlayerToIdle();
        }
    }

    public void RightMove()
    {
        // Move(true) moves right and Move(false) moves left, matching the MoveOnce calls.
        curPlayer.Move(true);
    }

    public void RightMoveOnce()
    {
        curPlayer.MoveOnce(true);
    }

    public void LeftMove()
    {
        curPlayer.Move(false);
    }
    public void LeftMoveOnce()
    {
        curPlayer.MoveOnce(false);
    }
    /// <summary>
    /// 重置为空闲状态
    /// </summary>
    public void RestCurPlayerToIdle()
    {
        curPlayer.ResetToIDLE();
    }
}
