/*
 * Switches the target object; the flag is inverted, so true deactivates it.
 */
using UnityEngine;

public class FireProp : MonoBehaviour
{
    public GameObject obj;

    public void Show(bool value)
    {
        if (value)
        {
            obj.SetActive(false);
        }
        else
        {
            obj.SetActive(true);
        }
    }
}
