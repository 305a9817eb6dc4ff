/*
 * Pages through a grid of LevelItem buttons and starts levels. Start sets page 1, gathers the
 * grid's children, pushes the page to every item through OnPageChanged, and sets the arrows.
 * Update re-checks the arrows every frame, so the arrow at the first or last page hides by the
 * next frame after a click. Starting a level spends one life; with none left it shows a tip and
 * opens the life shop instead.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class PopLevelSlect : MonoBehaviour
{
    /// <summary>
    /// Pages run from 1 to 2, and curPage stays in that range because the arrow at each end is
    /// hidden.
    /// </summary>
    int maxPage = 2, firstPage = 1, curPage;
    public Sprite[] StarSprites;
    public Transform levelGrid;
    public LevelItem[] levelItems;
    public Button leftBtn, rightBtn;

    //是否是最后一页
    bool isTheLastPage
    {
        get
        {
            if (curPage == maxPage)
                return true;
            else
                return false;
        }
    }
    bool isTheFirstPage
    {
        get
        {
            if (curPage == firstPage)
                return true;
            else
                return false;
        }
    }

    public void OnClickLeft()
    {


        curPage--;
        UpdateStatus();
    }
    public void OnClickRight()
    {

        curPage++;
        UpdateStatus();
    }
    /// <summary>
    /// 更新每个Item的状态
    /// </summary>
    public void UpdateStatus()
    {
        for (int i = 0; i < levelItems.Length; i++)
        {
            levelItems[i].OnPageChanged(curPage);
        }
    }
    public void OnClickPlayGame(int value)
    {
        print("Select Level: " + value);
        SoundManager.Instance.overridePlayOneShot(SoundType.CLICK);
        if (DataManager.Instance.isHasLife)
        {
            DataManager.Instance.useLife();
            // Level scenes are named with a leading underscore, so value 3 loads scene "_3".
            SceneManager.LoadScene("_" + value);
        }
        else
        {
            FindObjectOfType<ShowTips>().ShowMessage("体力不足");
            FindObjectOfType<MainScence>().LifeShop.SetActive(true);
        }
    }

    public void getLevelItems()
    {
        // Ten slots, filled in sibling order from levelGrid's children.
        levelItems = new LevelItem[10];
        for (var i = 0; i < levelGrid.childCount; i++)
        {
            levelItems[i] = levelGrid.GetChild(i).GetComponent<LevelItem>();
        }
    }
    public void UpdateArrow()
    {
        if (isTheFirstPage)
        {
            leftBtn.gameObject.SetActive(false);
        }
        else
        {
            leftBtn.gameObject.SetActive(true);
        }
        if (isTheLastPage)
        {
            rightBtn.gameObject.SetActive(false);
        }
        else
        {
            rightBtn.gameObject.SetActive(true);
        }
    }
    void Start()
    {
        curPage = firstPage;//第一页
        getLevelItems();
        UpdateStatus();
        UpdateArrow();

    }
    private void Update()
    {
        UpdateArrow();
    }
}
