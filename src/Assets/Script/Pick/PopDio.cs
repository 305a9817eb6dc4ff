/*
 * Runs a daily prize wheel that offers a free spin while DataManager.curdioTime is above zero and
 * an ad-funded spin otherwise. Each spin picks a weighted result and rotates Dio to that result's
 * 60-degree sector with a DOTween animation. Only when the tween completes does it grant coins or
 * life, show a tip and re-enable the buttons. A separate coroutine counts down to local midnight
 * on nextFullTime.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PopDio : MonoBehaviour
{
    /// <summary>
    /// Full turns added before the result angle; 10 turns is 3600 degrees.
    /// </summary>
    int round = 10;
    public Text freeTime, nextFullTime;
    public Button freeButton, adButton;
    public GameObject Dio;
    int theAngleItem;

    private void Start()
    {
        UpdateState();
        StartCoroutine(UpdateText());
    }
    IEnumerator UpdateText()
    {
        // Time left until the next local midnight; at 21:30:15 this shows 02:29:45.
        var tm = DateTime.Today.AddDays(1) - DateTime.Now;
        nextFullTime.text = "恢复时间：" + string.Format("{0:d2}:{1:d2}:{2:d2}", tm.Hours, tm.Minutes, tm.Seconds);

        while (true)
        {
            yield return new WaitForSeconds(1f);
            tm = DateTime.Today.AddDays(1) - DateTime.Now;
            nextFullTime.text = "恢复时间：" + string.Format("{0:d2}:{1:d2}:{2:d2}", tm.Hours, tm.Minutes, tm.Seconds);
        }
    }
    private void UpdateState()
    {
        if (DataManager.Instance.curdioTime > 0)
        {
            freeButton.gameObject.SetActive(true);
            adButton.gameObject.SetActive(false);
        }
        else
        {
            freeButton.gameObject.SetActive(false);
            adButton.gameObject.SetActive(true);
        }
        freeTime.text = "今日免费次数:" + "<color=#FF0000>" + DataManager.Instance.curdioTime + "</color>" + "次";
    }
    private int OnRandom()
    {
        // Range with int bounds excludes 101, so temp is 1 to 100 and each branch's width is its
        // percent chance: results 4 and 3 get 10% each, 2 and 1 get 5% each, 6 gets 30% and 5 the
        // remaining 40%.
        int temp = UnityEngine.Random.Range(1, 101);
        if (temp >= 1 && temp <= 10)
        {
            return 4;
        }
        else if (temp >= 11 && temp <= 20)
        {
            return 3;
        }
        else if (temp >= 21 && temp <= 25)
        {
            return 2;
        }
        else if (temp >= 26 && temp <= 30)
        {
            return 1;
        }
        else if (temp >= 31 && temp <= 60)
        {
            return 6;
        }
        else if (temp >= 60)
        {
            return 5;
        }
        return 5;
    }
    void OnSpin(bool byAd = false)
    {
        // Both buttons stay locked until the tween's OnComplete, so a second spin cannot start
        // mid-rotation.
        adButton.interactable = false;
        freeButton.interactable = false;
        var result = OnRandom();
        // Each result owns a 60-degree sector; result 3 gives a target of 3600 + 180 = 3780
        // degrees, reached over 4 seconds, with FastBeyond360 keeping the full turns.
        theAngleItem = result * 60;
        Dio.transform.DORotate(new Vector3(0, 0, round * 360 + theAngleItem), 4, RotateMode.FastBeyond360).SetEase(Ease.InOutQuint).OnComplete(() =>
        {
            switch (result)
            {
                case 1:
                    print("600金币");
                    DataManager.Instance.curCoin += 600;
                    FindObjectOfType<ShowTips>().ShowMessage("获得600金币");
                    break;
                case 2:
                    print("120体力");
                    DataManager.Instance.curLife += 120;
                    FindObjectOfType<ShowTips>().ShowMessage("获得120体力");
                    break;
                case 3:
                    print("50金币");
                    DataManager.Instance.curCoin += 50;
                    FindObjectOfType<ShowTips>().ShowMessage("获得50金币");
                    break;
                case 4:
                    print("6体力");
                    DataManager.Instance.curLife += 6;
                    FindObjectOfType<ShowTips>().ShowMessage("获得6体力");
                    break;
                case 5:
                    print("200金币");
                    DataManager.Instance.curCoin += 200;
                    FindObjectOfType<ShowTips>().ShowMessage("获得200金币");
                    break;
                case 6:
                    print("60体力");
                    DataManager.Instance.curLife += 60;
                    FindObjectOfType<ShowTips>().ShowMessage("获得60体力");
                    break;
                default:
                    break;
            }
            adButton.interactable = true;
            freeButton.interactable = true;
            // Only free spins consume the daily count; ad spins leave it unchanged.
            if (!byAd)
            {
                DataManager.Instance.curdioTime -= 1;
                UpdateState();
            }
        });
    }
    public void freeDio()
    {
        OnSpin();
    }
    public void freeDioByAd()
    {
        // The spin starts only when the SDK calls back, and it passes byAd so no free count is
        // spent.
        SDKManager.Instance.OnADClick(freeDioByAdCallBack);
    }
    void freeDioByAdCallBack()
    {
        OnSpin(true);
    }
}
