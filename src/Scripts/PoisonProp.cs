/*
 * Spawns a copy of Bublle every 3.5 seconds at a random x between the child markers "from" and
 * "to", at the height of "from".
 */
using UnityEngine;

public class PoisonProp : MonoBehaviour
{
    Transform from;
    Transform to;

    public GameObject Bublle;

    float curTime;

    private void Awake()
    {
        from = transform.Find("from");
        to = transform.Find("to");

        // A random start of 1 to 3 makes the first bubble appear after 0.5 to 2.5 seconds, so
        // several emitters fire out of step.
        curTime = Random.Range(1f, 3f);
    }
    // Update is called once per frame
    public void Update()
    {
        curTime += Time.deltaTime;

        if (curTime >= 3.5f)
        {
            curTime = 0;

            onCreat();
        }
    }

    public void onCreat()
    {
        GameObject obj = Instantiate(Bublle, transform);

        obj.transform.position = new Vector2(Random.Range(from.position.x, to.position.x),from.position.y);

        obj.SetActive(true);
    }
}
