/*
 * Shows a toast by instantiating the tip prefab as the canvas's last child, so it draws on top,
 * and setting its text. The tip is destroyed 0.7 seconds later. Time scale is forced to 1 so the
 * scaled wait can elapse even if the game was paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowTips : MonoBehaviour
{
    public Canvas canvas;
    public GameObject curTips;

    public void ShowMessage(string s)
    {
        GameObject obj = Instantiate(curTips,canvas.transform);
        obj.transform.SetAsLastSibling();
        obj.GetComponentInChildren<Text>().text = s;
        StartCoroutine(delayToDo(obj));
    }

    public IEnumerator delayToDo(GameObject obj, float delay = 0.7f)
    {
        Time.timeScale = 1;
        yield return new WaitForSeconds(delay);
        DestroyImmediate(obj);
        Time.timeScale = 1;
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }
}
