/*
 * Daily sign-in panel with seven reward slots. Today's reward is signReward[curSignDay - 1],
 * granted once per day either directly or doubled after an ad callback. Both paths set
 * DataManager.curSigned and then redraw the masks. Slots for earlier days are masked, today's slot
 * is masked once claimed, and later slots stay unmasked.
 */
using UnityEngine;

public class PopSign : MonoBehaviour
{
    public Transform ItemsGrid;
    GameObject[] Items;
    private void Start()
    {
        GetItems();
        UpdateSignStatus();
    }
    void GetItems()
    {
        Items = new GameObject[7];
        for (int i = 0; i < ItemsGrid.childCount; i++)
        {
            Items[i] = ItemsGrid.GetChild(i).gameObject;
        }
    }
    /// <summary>
    /// Coins per sign-in day; day 1 pays 100 and day 7 pays 400, so curSignDay must be between 1
    /// and 7.
    /// </summary>
    int[] signReward = { 100, 150, 200, 250, 300, 350, 400 };
    public void Claimed()
    {
        if (DataManager.Instance.curSigned)
        {
            FindObjectOfType<ShowTips>().ShowMessage("今天已领取过，明天再来吧。");
            return;
        }
        DataManager.Instance.curSigned = true;
        DataManager.Instance.curCoin += signReward[DataManager.Instance.curSignDay - 1];
        UpdateSignStatus();
        FindObjectOfType<ShowTips>().ShowMessage("成功领取" + signReward[DataManager.Instance.curSignDay - 1] + "金币");
    }
    public void ClaimedDoubleByad()
    {
        // Checked before the ad is shown so that an already-claimed day does not play an ad.
        if (DataManager.Instance.curSigned)
        {
            FindObjectOfType<ShowTips>().ShowMessage("今天已领取过，明天再来吧。");
            return;
        }
        SDKManager.Instance.OnADClick(ClaimedDoubleByadCallback);
    }
    public void ClaimedDoubleByadCallback()
    {
        // On day 3 this pays 200 * 2 = 400 coins.
        DataManager.Instance.curCoin += signReward[DataManager.Instance.curSignDay - 1] * 2;
        DataManager.Instance.curSigned = true;
        UpdateSignStatus();
        FindObjectOfType<ShowTips>().ShowMessage("成功领取" + signReward[DataManager.Instance.curSignDay - 1] * 2 + "金币");
    }
    void UpdateSignStatus()
    {
        for (int i = 0; i < Items.Length; i++)
        {
            // Compares by sibling index rather than by loop index, so each mask follows the slot's
            // position in ItemsGrid.
            if (Items[i].transform.GetSiblingIndex() < DataManager.Instance.curSignDay - 1)
            {
                Items[i].transform.Find("Mask").gameObject.SetActive(true);
            }
            else if (Items[i].transform.GetSiblingIndex() == DataManager.Instance.curSignDay - 1)
            {
                if (DataManager.Instance.curSigned)
                {
                    Items[i].transform.Find("Mask").gameObject.SetActive(true);
                }
                else
                {
                    Items[i].transform.Find("Mask").gameObject.SetActive(false);
                }
            }
            else
            {
                Items[i].transform.Find("Mask").gameObject.SetActive(false);
            }
        }
    }
}
