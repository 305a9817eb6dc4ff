/*
 * Shows one level button in a level-select grid of ten per page: its number, a lock overlay for
 * levels beyond the unlocked one, and a star badge from the saved score. Clicking it asks
 * PopLevelSlect to start that level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelItem : MonoBehaviour
{
    private int curIndex;
    private int curStar
    {
        get
        {
            return  DataManager.Instance.GetcurlvlStar(curIndex);
        }
    }
    Image curStarImage;
    public void OnPageChanged(int curPage)
    {
        // The number comes from the page and sibling position: page 2, fourth child (index 3)
        // gives (2-1)*10+4 = 14, shown as "14".
        curIndex = (curPage - 1) * 10 + (transform.GetSiblingIndex() + 1);
        GetComponentInChildren<Text>().text = curIndex.ToString("00");
        if (curIndex > DataManager.Instance.curLvl)
        {
            transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(1).gameObject.SetActive(false);
        }

        if (curStar.Equals(0))
        {
            curStarImage.gameObject.SetActive(false);
        }
        else
        {
            curStarImage.gameObject.SetActive(true);
            curStarImage.overrideSprite = FindObjectOfType<PopLevelSlect>().StarSprites[curStar -1];
        }


    }
    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(()=> {
            FindObjectOfType<PopLevelSlect>().OnClickPlayGame(curIndex);
        });

        // OnPageChanged uses this image, so Awake must run before the first page change; the click
        // handler reads curIndex at click time and so uses the latest page.
        curStarImage = transform.GetChild(2).GetComponent<Image>();
    }



}
