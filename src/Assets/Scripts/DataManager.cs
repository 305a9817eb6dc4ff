/*
 * Persists the player's progress and daily counters in PlayerPrefs behind a singleton that
 * survives scene loads. Each property reads or writes one PlayerPrefs key directly, so values are
 * saved immediately and no field holds state besides the instance. On start it runs a once-per-day
 * check keyed on today's local date string, which refills stamina, advances the sign-in streak and
 * resets the share count. Callers reach it through Instance, which creates the object on first
 * use.
 */
using UnityEngine;
using System;

public class DataManager : MonoBehaviour
{
    private static DataManager instance;

    private const string lvlKey = "lvlKey";
    private const string lifeKey = "lifeKey";
    private const string coinKey = "coinKey";
    private const string signKey = "signKey";
    private const string curSignedKey = "curSignedKey";
    private const string lvlStarKey = "lvlStarKey";

    private const string isCurDayLife = "isCurDayLife";
    private const string isCurDaySign = "isCurDaySign";
    private const string isCurDayDio = "isCurDayDio";

    private const string curDiotimeKey = "curDiotimeKey";
    private DataManager() { }
    public static DataManager Instance
    {
        get
        {
            // AddComponent runs Awake synchronously while instance is still null, so Awake adopts
            // the new object and marks it DontDestroyOnLoad before this getter assigns it again.
            if(!instance)
            {
                instance = new GameObject("DataManager").AddComponent<DataManager>();
            }
            return instance;
        }
    }

    private void Awake()
    {
        if (!instance)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A second DataManager, such as one placed in a scene that loads again, is destroyed
            // at once so that only the first survives.
            DestroyImmediate(gameObject);
        }
    }

    void Start()
    {
        CheckNewDay();
    }

    /// <summary>
    /// 当前签到天数
    /// </summary>
    public int curSignDay
    {
        set
        {
            // Values past 7 wrap the streak back to day 1, so incrementing from 7 stores 1; an
            // unset key also reads as day 1.
            if(value > 7)
            {
                PlayerPrefs.SetInt(signKey, 1);
            }
            else
            {
                PlayerPrefs.SetInt(signKey, value);
            }

        }
        get
        {
            return PlayerPrefs.GetInt(signKey, 1);
        }
    }

    public bool curSigned
    {
        set
        {
            if(value)
            {
                PlayerPrefs.SetInt(curSignedKey, 1);
            }
            else
            {
                PlayerPrefs.SetInt(curSignedKey, 0);
            }
        }
        get
        {
            if(PlayerPrefs.GetInt(curSignedKey,0) == 1)
            {
                //已签到
                return true;
            }
            else
            {
                //未签到
                return false;
            }
        }
    }

    bool iscurDaySign
    {
        get
        {
            // True only when the stored string equals today's local date. Assigning false leaves
            // the stored date as it is, so the flag can be set but never cleared; the stamina and
            // share flags below follow the same pattern.
            if (PlayerPrefs.GetString(isCurDaySign, "") == DateTime.Now.ToString("yyyy/MM/dd"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            if(value)
                PlayerPrefs.SetString(isCurDaySign, DateTime.Now.ToString("yyyy/MM/dd"));
        }
    }

    bool iscurDayLife
    {
        get
        {
            if (PlayerPrefs.GetString(isCurDayLife, "") == DateTime.Now.ToString("yyyy/MM/dd"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            if(value)
                PlayerPrefs.SetString(isCurDayLife, DateTime.Now.ToString("yyyy/MM/dd"));
        }
    }

    bool iscurDayDio
    {
        get
        {
            if (PlayerPrefs.GetString(isCurDayDio, "") == DateTime.Now.ToString("yyyy/MM/dd"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (value)
                PlayerPrefs.SetString(isCurDayDio, DateTime.Now.ToString("yyyy/MM/dd"));
        }
    }

    public int curdioTime
    {
        set
        {
            PlayerPrefs.SetInt(curDiotimeKey, value);
        }
        get
        {
            // Reads 2 until the key is first written.
            return PlayerPrefs.GetInt(curDiotimeKey, 2);
        }
    }

    public int curCoin
    {
        set
        {
            PlayerPrefs.SetInt(coinKey, value);
        }
        get
        {
            return PlayerPrefs.GetInt(coinKey, 0);
        }
    }

    public int curLvl
    {
        set
        {
            
            PlayerPrefs.SetInt(lvlKey, value);
        }
        get
        {
            return PlayerPrefs.GetInt(lvlKey, 1);
        }
    }

    /// <summary>
    /// 外部更新关卡，只有关卡大于里面记录的情况，才更新，有效防止不同关卡跳转的情况
    /// </summary>
    public void UpdateCurLvl(int value)
    {
        // With 8 already unlocked, finishing level 3 calls this with 4 and nothing changes.
        if (value > this.curLvl)
        {
            this.curLvl = value;
        }
    }
    /// <summary>
    /// 获得当前lvl的关卡星星数量
    /// </summary>
    public int GetcurlvlStar(int lvl)
    {
        // The key is the prefix plus the level number, so level 5 reads "lvlStarKey5"; a level
        // that has never been scored gives 0.
        return PlayerPrefs.GetInt(lvlStarKey + lvl, 0);
    }
    /// <summary>
    /// 保存当前level的星星数量
    /// </summary>
    public void saveCurlvlStar(int lvl,int value)
    {
        // Clamped to 0..3, which LevelItem relies on when it indexes its three star sprites with
        // value - 1.
        if(value > 3)
        {
            value = 3;
        }
        else if(value < 0)
        {
            value = 0;
        }
        PlayerPrefs.SetInt(lvlStarKey + lvl, value);
    }

    /// <summary>
    /// 当前体力
    /// </summary>
    public int curLife
    {
        set
        {
            PlayerPrefs.SetInt(lifeKey, value);
        }
        get
        {
            return PlayerPrefs.GetInt(lifeKey, 60);
        }
    }

    /// <summary>
    /// 是否有体力
    /// </summary>
    public bool isHasLife
    {
        get
        {
            // One play costs 6, so a full 60 allows ten starts, and exactly 6 still counts as
            // having stamina.
            if (curLife < 6)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
    /// <summary>
    /// 使用体力
    /// </summary>
    public void useLife()
    {
        // Does not check the balance itself; isHasLife is the guard.
        this.curLife -= 6;
    }

    /// <summary>
    /// 恢复体力
    /// </summary>
    public void addLife(int value)
    {
        // Not capped, so stamina can go above 60.
        this.curLife += value;
    }

    /// <summary>
    /// 检查是否新的一天，此方法为了兼容长期不使用游戏的情况
    /// </summary>
    void CheckNewDay()
    {
        //新的一天恢复体力
        if (!iscurDayLife)
        {
            // Tops stamina up to 60 but leaves a larger balance alone, so 45 becomes 60 while 90
            // stays 90.
            if (curLife < 60)
            {
                curLife = 60;
            }
            iscurDayLife = true;
        }
        //当前签到
        if (!iscurDaySign)
        {
            // The streak advances by one only when the last sign-in is still marked, and the mark
            // is then cleared so today's sign-in can happen. Missed days neither reset nor skip
            // the streak.
            if (curSigned)
            {
                curSignDay++;
                curSigned = false;
            }
            iscurDaySign = true;
        }
        
        //游戏分享次数
        if (!iscurDayDio)
        {
            // The share count returns to 2 each new day, whatever was left over.
            curdioTime = 2;
            iscurDayDio = true;
        }
    }

}
