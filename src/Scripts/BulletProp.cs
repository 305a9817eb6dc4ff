/*
 * Turret that spawns a copy of bulletObj at start every 3 seconds, parented to itself, with a
 * shoot sound, until the component is disabled. Hide plays the bullet's "Show" animation and
 * destroys the bullet after the given delay.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 子弹释放
/// </summary>
public class BulletProp : MonoBehaviour
{
    public Transform start;
    public GameObject bulletObj;
    bool show = true;

    private void Start()
    {
        // Started from Start, which runs once, so re-enabling after OnDisable does not restart
        // firing.
        StartCoroutine(showBullet());
    }
    private void OnDisable()
    {
        StopAllCoroutines();
    }
    IEnumerator showBullet()
    {
        while (show)
        {
            Show();
            yield return new WaitForSeconds(3);
        }
    }
    IEnumerator hideBullet(GameObject obj, float delay)
    {
        obj.GetComponent<Animator>().Play("Show");
        yield return new WaitForSeconds(delay);
        Destroy(obj);
    }
    public void Show()
    {
        Instantiate(bulletObj, start.position, Quaternion.identity, transform).SetActive(true);
        SoundManager.Instance.overridePlayOneShot(SoundType.Shoot);
    }
    public void Hide(GameObject obj, float delay)
    {
        StartCoroutine(hideBullet(obj, delay));
    }
}
