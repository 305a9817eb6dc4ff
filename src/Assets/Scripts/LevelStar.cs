/*
 * Times a level from the first player input and turns the time into a one-to-three star rating on
 * a win. GameUI calls OnStartTimeCount on input, and a coroutine that ticks once per second starts
 * only the first time. GmOvStart stops it, shows the rating, and saves it through DataManager if
 * it beats the stored score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelStar : MonoBehaviour
{
    public Sprite[] sprites;
    GameUI gameUI;

    public Text curText;
    public Image curStar;
    public Text overText;
    public int curTime;
    [HideInInspector]
    public bool onStart;



    /// <summary>
    /// 开始计时
    /// </summary>
    public void OnStartTimeCount()
    {
        if(!onStart)
        {
            StartCount();
        }
    }
    private void Awake()
    {
        gameUI = GetComponent<GameUI>();
    }
    // Start is called before the first frame update
    void Start()
    {
        onStart = false;
        curTime = 0;
        curText.text = "00 : 00";
    }
    /// <summary>
    /// 开始统计
    /// </summary>
    public void StartCount()
    {
        onStart = true;
        StartCoroutine(TimeCount());
    }
    /// <summary>
    /// 统计时间,最大统计时间为1小时,一个小时以后的统计没有意义了
    /// </summary>
    /// <returns></returns>
    IEnumerator TimeCount()
    {
        // Stops after 3600 ticks, leaving "60 : 00" on screen. Ticks use scaled time, so pausing
        // the game stops the clock.
        while(curTime < 3600)
        {
            yield return new WaitForSeconds(1.0f);
            curTime += 1;
            // For example, 125 gives minute 2 and second 5, shown as "02 : 05".
            int minute = curTime / 60;
            int second = curTime - minute * 60;
            curText.text = minute.ToString("00") + " : " + second.ToString("00");
        }
    }     
    /// <summary>
    /// 当游戏胜利以后,保存最高纪录
    /// </summary>
    public void GmOvStart()
    {
        StopAllCoroutines();
        int star = 0;
        // Under 60 s earns 3 stars, 60 to 119 s earns 2, and anything longer earns 1; sprites[2]
        // is the three-star image.
        if (curTime < 60)
        {
            curStar.overrideSprite = sprites[2];
            star = 3;
        }
        else if(curTime >= 60 && curTime < 120)
        {
            curStar.overrideSprite = sprites[1];
            star = 2;
        }
        else
        {
            curStar.overrideSprite = sprites[0];
            star = 1;
        }
        overText.text = curText.text;
        if (DataManager.Instance.GetcurlvlStar(gameUI.curLvl) < star)
        {
            DataManager.Instance.saveCurlvlStar(gameUI.curLvl, star);
        }
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

}
