/*
 * Bridges Unity to an Android activity's ad, login and quit methods through JNI calls on the
 * current activity. One persistent instance registers per-channel ad slots in Start. It then turns
 * game requests such as AdShowRequest_Unity, ActiveBanner and OnADClick into named Java calls, and
 * takes results through string-argument handlers that fire a stored reward callback. Off Android,
 * or for any SDK type other than AD, Hide is set and the bridge wrappers return early or give a
 * default.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SDKManager : MonoBehaviour
{
    private static SDKManager instance;
    /// <summary>
    /// ac wraps the UnityPlayer Java class. ao is its currentActivity, fetched only for the AD
    /// type, and is the target of the bridge calls below.
    /// </summary>
    AndroidJavaClass ac;
    AndroidJavaObject ao;
    [SerializeField]
    public SDKType m_SDKType;
    [SerializeField]
    private bool UpdateToQuit;
    [SerializeField]
    private float UpdateShowBannerTime;
    [HideInInspector]
    private float m_time = 0;
    [SerializeField]
    private bool IsUpdateShowBanner = false;
    /// <summary>
    /// True off Android or for non-AD SDK types. Each JNI wrapper checks it first, since ao is only
    /// fetched for AD.
    /// </summary>
    [HideInInspector]
    private bool Hide = false;
    [HideInInspector]
    public string Chanel;
    /// <summary>
    /// Set in Start for every channel except the one tested first. It changes which position IDs
    /// become full-screen video and how quitting is handled.
    /// </summary>
    bool cps;

    private SDKManager() { }

    public static SDKManager Instance
    {
        get
        {
            if (!instance)
            {
                // AddComponent runs Awake immediately, which registers and persists the new object
                // before the getter stores it.
                instance = new GameObject("SDKManager").AddComponent<SDKManager>();
            }
            return instance;
        }
    }

    //初始化SDK
    private void Awake()
    {
        if (!instance)
        {
            instance = this;
            // Kept across scene loads; a later duplicate is destroyed so the first instance keeps
            // its channel and pending callback.
            DontDestroyOnLoad(gameObject);
            gameObject.name = "SDKManager";
        }
        else
        {
            Destroy(gameObject);
        }
        if (Application.platform != RuntimePlatform.Android || m_SDKType != SDKType.AD)
        {
            Hide = true;
        }
        ac = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (m_SDKType == SDKType.AD)
        {
            ao = ac.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (IsUpdateShowBanner)
        {
            UpdateShowBanner();
        }
        // Escape is the Android back key; with UpdateToQuit on, it takes the channel-specific quit
        // path.
        if (UpdateToQuit && Input.GetKeyDown(KeyCode.Escape))
        {
            Quit_UnityByType();
        }
    }

    //初始化操作
    void Start()
    {
        // Under Hide nothing is configured, leaving Chanel null and cps false.
        if (Hide) { return; }
        Chanel = GetChanel();
        // The channel tested first gets a native banner and three pools of four native
        // interstitial slots (positions 1, 2 and 1001), plus a reward slot at 101.
        if (Chanel.Contains("oppo"))
        {
            ULogin(false);
            UVerifiedInfo(false);
            UInitNativeBanner("OPPO_BANNER_POS_ID", "OPPO_BANNER_OPEN_ID", 1, 2);
            UInitMultipleNativeInterstitialAd(new string[] { "OPPO_NATIVE_A_POS_ID_1", "OPPO_NATIVE_A_POS_ID_2", "OPPO_NATIVE_A_POS_ID_3", "OPPO_NATIVE_A_POS_ID_4" }, "OPPO_NATIVE_A_OPEN_ID", 1, 2);
            UInitMultipleNativeInterstitialAd(new string[] { "OPPO_NATIVE_B_POS_ID_1", "OPPO_NATIVE_B_POS_ID_2", "OPPO_NATIVE_B_POS_ID_3", "OPPO_NATIVE_B_POS_ID_4" }, "OPPO_NATIVE_B_OPEN_ID", 2, 2);
            UInitMultipleNativeInterstitialAd(new string[] { "OPPO_NATIVE_C_POS_ID_1", "OPPO_NATIVE_C_POS_ID_2", "OPPO_NATIVE_C_POS_ID_3", "OPPO_NATIVE_C_POS_ID_4" }, "OPPO_NATIVE_C_OPEN_ID", 1001, 2);
            UInitReward("OPPO_REWARD_POS_ID", "OPPO_REWARD_OPEN_ID", 101, 2);
        }
        else
        {
            // All remaining channels take the cps path, including the branches below that register
            // no ads or only log in.
            cps = true;
            if (Chanel.Contains("2345"))
            {
                UInitBanner("mix_banner", "OPEN_ID_2345_BANNER", 1, 2);
                UInitFullScreenVideo("mix_1", "OPEN_ID_2345_VIDEO_1", 1001, 2);
                UInitInterstitialAd("mix_2", "OPEN_ID_2345_INTERSTITIAL", 2, 2);
                UInitFullScreenVideo("mix_2", "OPEN_ID_2345_VIDEO_2", 1002, 2);
                UInitReward("mix_reward", "OPEN_ID_2345_REWARD", 101, 2);
            }
            else if (Chanel.Contains("7723"))
            {
                UInitBanner("mix_banner", "OPEN_ID_7723_BANNER", 1, 2);
                UInitFullScreenVideo("mix_1", "OPEN_ID_7723_VIDEO_1", 1001, 2);
                UInitInterstitialAd("mix_2", "OPEN_ID_7723_INTERSTITIAL", 2, 2);
                UInitFullScreenVideo("mix_2", "OPEN_ID_7723_VIDEO_2", 1002, 2);
                UInitReward("mix_reward", "OPEN_ID_7723_REWARD", 101, 2);
            }
            else if (Chanel.Equals("爱奇艺"))
            {

            }
            else if (Chanel.Equals("233"))
            {
                UInitBanner("mix_banner", "OPEN_ID_233_BANNER", 1, 2);
                UInitFullScreenVideo("mix_1", "OPEN_ID_233_VIDEO_1", 1001, 2);
                UInitInterstitialAd("mix_2", "OPEN_ID_233_INTERSTITIAL", 2, 2);
                UInitFullScreenVideo("mix_2", "OPEN_ID_233_VIDEO_2", 1002, 2);
                UInitReward("mix_reward", "OPEN_ID_233_REWARD", 101, 2);
            }
            else if (Chanel.Equals("美图"))
            {
                ao.Call("ULogin", ao);
            }
            else
            {
                // The common layout uses banner position 1, video 1001, interstitial 2, video 1002
                // and reward 101, each with limit 2.
                UInitBanner("mix_banner", "OPEN_ID_DEFAULT_BANNER", 1, 2);
                UInitFullScreenVideo("mix_1", "OPEN_ID_DEFAULT_VIDEO_1", 1001, 2);
                UInitInterstitialAd("mix_2", "OPEN_ID_DEFAULT_INTERSTITIAL", 2, 2);
                UInitFullScreenVideo("mix_2", "OPEN_ID_DEFAULT_VIDEO_2", 1002, 2);
                UInitReward("mix_reward", "OPEN_ID_DEFAULT_REWARD", 101, 2);
            }

        }
    }

    //类型判断
    public bool InterstitialAdHide(int param)
    {
        // These queries return false without touching Java under Hide; otherwise the activity
        // answers for the given position.
        if (Hide) return false;
        return ao.Call<bool>("isInterstitialAdHide", param);
    }
    public bool InterstitialAdHide2(string adId, int param)
    {
        if (Hide) return false;
        return ao.Call<bool>("isInterstitialAdHide2", adId, param);
    }
    public bool isNativeInterstitialAdHide(int param)
    {
        if (Hide) return false;
        return ao.Call<bool>("isNativeInterstitialAdHide", param);
    }
    public bool isNativeInterstitialAdHide2(string adId, int param)
    {
        if (Hide) return false;
        return ao.Call<bool>("isNativeInterstitialAdHide2", adId, param);
    }
    public bool isRewardHide(int param)
    {
        if (Hide) return false;
        return ao.Call<bool>("isRewardHide", param);
    }
    //获取Android的渠道号
    public string GetChanel()
    {
        // Returns the literal "Null" under Hide so callers still get a string.
        if (Hide) return "Null";
        return ao.Call<string>("UChannel");
    }
    //中插广告部分
    void UInitInterstitialAd(string adId, string openId, int param, int limit)
    {
        if (Hide) return;
        // Each UInit wrapper passes the activity first, then slot ID, open ID, position number and
        // limit. Later show calls and callbacks refer to that position number.
        ao.Call("UInitInterstitialAd", ao, adId, openId, param, limit);
    }
    void UInitInterstitialAd2(string adId, string openId, int param, int limit)
    {
        if (Hide) return;
        ao.Call("UInitInterstitialAd2", ao, adId, openId, param, limit);
    }
    void UInitNativeInterstitialAd(string adId, string openId, int param, int limit)
    {
        if (Hide) return;
        ao.Call("UInitNativeInterstitialAd", ao, adId, openId, param, limit);
    }
    void UInitNativeInterstitialAd2(string adId, string openId, int param, int limit)
    {
        if (Hide) return;
        ao.Call("UInitNativeInterstitialAd2", ao, adId, openId, param, limit);
    }
    void UInitMultipleNativeInterstitialAd(string[] adId, string openId, int param, int limit)
    {
        if (Hide) return;
        ao.Call("UInitMultipleNativeInterstitialAd", ao, adId, openId, param, limit);
    }
    void initInterstitialAd2_Over(string adId)
    {
        if (Hide) return;
        ao.Call("initInterstitialAd2_Over", adId);
    }
    //视频广告部分
    void UInitFullScreenVideo(string adId, string openId, int param, int limit)
    {
        if (Hide) return;
        ao.Call("UInitFullScreenVideo", ao, adId, openId, param, limit);
    }
    //激励视频广告部分
    void UInitReward(string adId, string openId, int param, int limit)
    {
        if (Hide) return;
        ao.Call("UInitReward", ao, adId, openId, param, limit);
    }
    //传统Banner广告部分
    void UInitBanner(string adId, string openId, int gravity, int limit)
    {
        if (Hide) return;
        ao.Call("UInitBanner", ao, adId, openId, gravity, limit);
    }
    void UCloseBanner()
    {
        if (Hide) return;
        ao.Call("UCloseBanner");
    }
    void UCloseNativeBanner()
    {
        if (Hide) return;
        ao.Call("UCloseNativeBanner");
    }
    //模板Banner广告部分
    void UInitNativeTempletBanner(string adId, string openId, int gravity, int limit)
    {
        if (Hide) return;
        ao.Call("UInitNativeTempletBanner", ao, adId, openId, gravity, limit);
    }
    //原生Banner广告部分
    void UInitNativeBanner(string adId, string openId, int gravity, int limit)
    {
        if (Hide) return;
        ao.Call("UInitNativeBanner", ao, adId, openId, gravity, limit);
    }
    //默认SDK功能
    void UJump2Market()
    {
        if (Hide) return;
        ao.Call("UJump2Market");
    }
    public void UShowSplashAd()
    {
        if (Hide) return;
        ao.Call("UShowSplashAd");
    }
    public void UPopularize()
    {
        if (Hide) return;
        ao.Call("UPopularize");
    }
    public void UNativeLink()
    {
        if (Hide) return;
        ao.Call("UNativeLink", ao);
    }
    //Toast
    void ShowToast(string msg)
    {
        if (Hide) return;
        ao.Call("showToast", msg);
    }
    //登陆
    public void ULogin(bool hasParm = false)
    {
        // hasParm picks the Java overload that receives the activity; the default calls the one
        // without arguments.
        if (Hide) return;
        if (!hasParm)
            ao.Call("ULogin");
        else
            ao.Call("ULogin", ao);
    }
    //实名认证
    public void UVerifiedInfo(bool hasParm = false)
    {
        if (Hide) return;
        if (!hasParm)
            ao.Call("UVerifiedInfo");
        else
            ao.Call("UVerifiedInfo", ao);
    }
    //大数据统计
    public void ULeisure(bool hasParm = false)
    {
        if (Hide) return;
        if (!hasParm)
            ao.Call("ULeisure");
        else
            ao.Call("ULeisure", ao);
    }


    /// <summary>
    /// 显示广告的具体实现
    /// </summary>
    /// <param name="AD_TYPE">广告类型</param>
    /// <param name="Parm">主要对应广告类型的PositionID</param>
    /// <param name="ADID">该参数可决定显示的哪个广告的池子</param>
    void ShowAd(ADType AD_TYPE, int Parm = 0, string ADID = "")
    {

        // Maps each ADType to its Java show method. Only the _2 variants also pass the pool ID
        // ADID, and banners take no position.
        if (Hide) return;
        switch (AD_TYPE)
        {
            case ADType.NORMAL_1:
                ao.Call("UShowInterstitialAd", Parm);
                break;
            case ADType.NORMAL_2:
                ao.Call("UShowInterstitialAd2", ADID, Parm);
                break;
            case ADType.NATIVE_1:
                ao.Call("UShowNativeInterstitialAd", Parm);
                break;
            case ADType.NATIVE_2:
                ao.Call("UShowNativeInterstitialAd2", ADID, Parm);
                break;
            case ADType.NATIVE_MUL:
                ao.Call("UShowMultipleNativeInterstitialAd", Parm);
                break;
            case ADType.BANNER:
                ao.Call("UShowBanner");
                break;
            case ADType.BANNER_NATIVE:
                ao.Call("UShowNativeBanner");
                break;
            case ADType.BANNER_TEMPLET:
                ao.Call("UShowNativeTempletBanner");
                break;
            case ADType.REWARD:
                ao.Call("UShowReward", Parm);
                break;
            case ADType.FULLSCREENVIDEO:
                ao.Call("UShowFullScreenVideo", Parm);
                break;
        }
    }
    
    /// <summary>
    /// 显示广告的请求
    /// </summary>
    /// <param name="Sort">广告类型，目前支持多种广告显示</param>
    /// <param name="ID">位置ID，如果传入ID为OnlyPass则只会播放用于过关的广告</param>
    /// <param name="AD_ID">广告池子循环到的位置</param>
    public void AdShowRequest_Unity(ADSort Sort, int ID = 0, string AD_ID = "")
    {
        print("AdShowRequest_Unity");
        if (Hide) return;
        // Position IDs can override the sort before dispatch. On cps channels 1001 and 1002 always
        // become full-screen video, matching the video slots from Start; on the other channel 1001
        // becomes an image ad for its third native pool. For example, a cps call with IMAGE and ID
        // 1002 ends in UShowFullScreenVideo(1002).
        if (cps)
        {
            if (ID == 1001 || ID == 1002)     //为了保证COSPA的正常显示视频开始替代图片
                Sort = ADSort.FULLSCREENVIDEO;
        }
        else  //为了保证OPPO渠道的正常显示图片开始替代普通模板
        {
            if (ID == 1001)    
                Sort = ADSort.IMAGE;
        }

        switch (Sort)
        {
            case ADSort.BANNER:
                // That channel registered a native banner in Start, so it needs the native show
                // call.
                if (Chanel.Contains("oppo"))
                    ShowAd(ADType.BANNER_NATIVE);
                else
                    ShowAd(ADType.BANNER);
                break;
            case ADSort.IMAGE:
                // Image ads use the multiple-native pools on that channel and the ordinary
                // interstitial slot elsewhere.
                if (Chanel.Contains("oppo"))
                    ShowAd(ADType.NATIVE_MUL, ID, AD_ID);
                else
                    ShowAd(ADType.NORMAL_1, ID, AD_ID);
                break;
            case ADSort.REWARD:
                ShowAd(ADType.REWARD, ID, AD_ID);
                break;
            case ADSort.FULLSCREENVIDEO:
                ShowAd(ADType.FULLSCREENVIDEO, ID, AD_ID);
                break;
            default:
                // Any other ADSort value is only logged.
                Debug.LogError("This Sort is Undefine :" + Sort);
                break;
        }
    }
    
    public void OnADClick(Action value)
    {
        // Replaces any pending callback. It runs when the activity reports a click on reward
        // position 101, or immediately when the SDK type is not AD.
        curAction = value;

        if (m_SDKType == SDKType.AD)
        {
            AdShowRequest_Unity(ADSort.REWARD, 101, "");
        }
        else
        {
            UnityCallBack();
        }
    }

    /// <summary>
    /// Holds at most one pending reward callback.
    /// </summary>
    private System.Action curAction;

    //显示Banner Func
    IEnumerator ShowBanner(float time = 1.5f) 
    {
        // Waits time seconds, 1.5 by default, before requesting a banner.
        yield return new WaitForSeconds(time);
        AdShowRequest_Unity(ADSort.BANNER, 0, "");
    }

    private void UpdateShowBanner()
    {
        // Requests a banner each time the accumulated time reaches UpdateShowBannerTime; with 30,
        // the banner is re-requested about every 30 seconds.
        m_time += Time.deltaTime;
        if (m_time >= UpdateShowBannerTime)
        {
            AdShowRequest_Unity(ADSort.BANNER, 0, "");
            m_time = 0;
        }
    }
    public void ActiveBanner(bool open)
    {
        if (open)
        {
            // Resetting the timer puts the next automatic refresh a full interval after this
            // manual show.
            m_time = 0;
            AdShowRequest_Unity(ADSort.BANNER, 0, "");
        }
        else
        {
            m_time = 0;
            // Closes whichever banner kind Start registered for this channel.
            if (!Chanel.Contains("oppo"))
                UCloseBanner();
            else
                UCloseNativeBanner();
        }
        // Periodic refresh follows the banner's open state.
        IsUpdateShowBanner = open;
    }

    public void Quit_Unity()
    {
        print("SDKQuit");
        // Fetches the activity afresh instead of using ao, which exists only for the AD type; the
        // using block disposes the class handle.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            if (jo != null)
                jo.Call("UQuitGame", jo);
        }
    }

    public void Quit_UnityByType()
    {
        // cps channels, except one named exception, quit the application directly. The rest quit
        // directly only for STANDARD and otherwise ask the Java side to quit.
        if (cps && !Chanel.Equals("爱奇艺"))
        {
            Application.Quit();
        }
        else
        {
            switch (m_SDKType)
            {
                case SDKType.STANDARD:
                    Application.Quit();
                    break;
                default:
                    Quit_Unity();
                    break;
            }
        }
    }

    private void onAdReady(System.Object obj)
    {
    }
    private void onAdClose(System.Object obj)
    {
        string type = "";
        if (obj == null) { return; }
        type = obj as string;
        switch (type)
        {
            case "":
                m_time = 0;
                break;
        }
    }
    private void onAdShow(System.Object obj)
    {
    }
    private void onAdFailed(System.Object obj)
    {
    }
    private void onAdClick(System.Object obj)
    {
        string type = "";
        if (obj == null) { return; }
        // A click report for position 101, the slot OnADClick requests, runs the reward callback.
        // A non-string argument becomes null and matches nothing.
        type = obj as string;
        if (type == "101")
        {
            UnityCallBack();
        }
    }
    private void onShowMsg(System.Object obj)
    {
        string type = "";
        if (obj == null) { return; }
        type = obj as string;
        // Expects "position_flag". Anything without exactly two parts, or with flag "1", is
        // ignored. For example, "101_0" shows a not-ready toast for the reward slot.
        string[] s = type.Split('_');
        if (s.Length != 2) return;
        if (s[1] == "1") return;
        string pos = s[0];
        if (pos == "101")
        {
            ShowToast("资源未准备好");
        }
    }

    void UnityCallBack()
    {
        if (curAction != null)
        {
            curAction();
        }
        // Clearing after the call makes each callback fire at most once, so a repeated click
        // report grants nothing more.
        curAction = null;
    }
}
