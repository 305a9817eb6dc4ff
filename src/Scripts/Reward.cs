/*
 * Grants level-clear coins. Claim adds 25 directly, and ClaimByAd adds 250 only when the SDK runs
 * its callback. Both close the reward panel, restore timeScale to 1 and call GameUI.OnVic.
 */
using UnityEngine;

public class Reward : MonoBehaviour
{
    GameUI gameUI;

    private void Awake()
    {
        gameUI = FindObjectOfType<GameUI>();
    }

    public void Claim()
    {
        DataManager.Instance.curCoin += 25;
        FindObjectOfType<ShowTips>().ShowMessage("获得25金币");

        gameUI.Reward.SetActive(false);
        Time.timeScale = 1;

        gameUI.OnVic();
    }

    public void ClaimByAd()
    {
        SDKManager.Instance.OnADClick(ClaimByAdCallBack);
    }

    void ClaimByAdCallBack()
    {
        DataManager.Instance.curCoin += 250;
        FindObjectOfType<ShowTips>().ShowMessage("获得250金币");

        gameUI.Reward.SetActive(false);
        Time.timeScale = 1;

        gameUI.OnVic();
    }
}
