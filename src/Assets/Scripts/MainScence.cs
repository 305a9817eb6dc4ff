/*
 * Sets up the main menu. It hooks the mute button to SoundManager, opens the sign-in panel when
 * DataManager has no sign-in marked, and offers the same rewarded stamina and coin grants as
 * GameUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainScence : MonoBehaviour
{
    public Button audioMute;

    public GameObject LifeShop;
    public GameObject CoinShop;
    public GameObject SignShop;
    void Start()
    {
        AddButtonClick();
        if (!DataManager.Instance.curSigned)
        {
            Show(SignShop);
        }
    }

    private void AddButtonClick()
    {
        // Syncs the icon once before the listener is added; each click then toggles it through
        // ChangeStatus.
        SoundManager.Instance.UpdateStatus(audioMute.GetComponent<Image>());
        audioMute.onClick.AddListener(()=> {
            SoundManager.Instance.ChangeStatus(audioMute.GetComponent<Image>());
            SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 1002, "");//standby
        });
    }

    /// <summary>
    /// 显眼display
    /// </summary>
    public void Show(GameObject obj)
    {
        obj.SetActive(true);
    }
    /// <summary>
    /// 隐藏hide
    /// </summary>
    public void Hide(GameObject obj)
    {
        obj.SetActive(false);
    }
    /// <summary>
    /// 通过广告增加体力值
    /// </summary>
    public void AddLifeByad()
    {
        SDKManager.Instance.OnADClick(AddLifeByadCallback);
    }
    void AddLifeByadCallback()
    {
        // Unlike GameUI's versions, these callbacks leave the shop panels open and do not touch
        // timeScale.
        DataManager.Instance.curLife += 60;
        FindObjectOfType<ShowTips>().ShowMessage("获得60体力");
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
        DataManager.Instance.curCoin += 200;
        FindObjectOfType<ShowTips>().ShowMessage("获得200金币");
    }
}
