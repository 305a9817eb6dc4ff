/*
 * Runs the revive offer. StartCurRevive starts a 10-second countdown, shown as a whole-second
 * number and a draining fill image; reaching zero calls GiveUp, which hides the panel and reports
 * a loss to GameUI. ReviveByCoins spends 200 coins, hides the panel, restarts LevelStar counting
 * and shows a five-second invincibility countdown, after which the player can die again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Revive : MonoBehaviour
{
    GameUI gameUI;

    public Text LastCount;
    public Image LastTime;

    public float lastTime = 10;

    int lastCount;

    bool startCount;

    public Player curPlayer;

    private void Awake()
    {
        gameUI = GetComponent<GameUI>();
    }

    private void Update()
    {
        if (startCount)
        {
            // When the fill runs out it resets to 10 and stops; the coroutine, not this check,
            // triggers GiveUp.
            if (lastTime <= 0)
            {
                lastTime = 10;
                startCount = false;
                return;
            }
            lastTime -= Time.deltaTime;

            LastTime.fillAmount = lastTime / 10;
        }
    }

    public void StartCurRevive()
    {
        // Stopping first makes a repeated call restart the countdown rather than run two at once.
        StopAllCoroutines();
        StartCoroutine(StartCount());
    }

    IEnumerator StartCount()
    {
        startCount = true;
        lastCount = 10;
        lastTime = 10;
        LastCount.text = lastCount.ToString();

        while (lastCount > 0)
        {
            yield return new WaitForSeconds(1);
            lastCount -= 1;
            LastCount.text = lastCount.ToString();

            if (lastCount <= 0)
            {
                GiveUp();
            }
        }
    }

    public void ReviveByCoins()
    {
        // With too few coins it opens the shop and sets timeScale 0. That also freezes the
        // countdown, because WaitForSeconds and deltaTime both stop.
        if (DataManager.Instance.curCoin < 200)
        {
            gameUI.CoinShop.SetActive(true);
            Time.timeScale = 0;
            return;
        }

        // Stops the countdown so GiveUp cannot fire after paying.
        StopAllCoroutines();

        gameUI.Revive.SetActive(false);

        StartCoroutine(onRevive());

        DataManager.Instance.curCoin -= 200;
        FindObjectOfType<ShowTips>().ShowMessage("金币-200");

        GetComponent<LevelStar>().StartCount();
    }

    public void GiveUp()
    {
        StopAllCoroutines();

        gameUI.Revive.SetActive(false);

        gameUI.OnLose();
    }


    IEnumerator onRevive()
    {
        gameUI.ReviveText.text = "剩余无敌时间: 5s";
        gameUI.ReviveText.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        gameUI.ReviveText.text = "剩余无敌时间: 4s";
        yield return new WaitForSeconds(1);
        gameUI.ReviveText.text = "剩余无敌时间: 3s";
        yield return new WaitForSeconds(1);
        gameUI.ReviveText.text = "剩余无敌时间: 2s";
        yield return new WaitForSeconds(1);
        gameUI.ReviveText.text = "剩余无敌时间: 1s";
        yield return new WaitForSeconds(1);
        gameUI.ReviveText.text = "剩余无敌时间: 0s";
        yield return new WaitForSeconds(.1f);
        gameUI.ReviveText.gameObject.SetActive(false);

        // Falls back to GameUI's player when no curPlayer was assigned.
        if (curPlayer)
        {
            curPlayer.isCanDie = true;
        }
        else
        {
            gameUI.curPlayer.isCanDie = true;
        }
    }
}
