/*
 * Waits delay seconds after the object starts, then begins loading the scene named by s
 * asynchronously, without waiting for the load to finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnScenceLoad : MonoBehaviour
{
    public string s;
    public float delay;
    private void Start()
    {
        StartCoroutine(onScenceLoad(s, delay));
    }
    public IEnumerator onScenceLoad(string s, float delay)
    {
        yield return new WaitForSeconds(delay);
        SceneManager.LoadSceneAsync(s);
    }
}
