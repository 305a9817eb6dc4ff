/*
 * Plays the configured sound through SoundManager whenever the Button on the same object is
 * clicked; without a Button it only logs an error.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSound : MonoBehaviour
{
    public SoundType soundType;
    void Start()
    {
        if (GetComponent<Button>())
        {
            GetComponent<Button>().onClick.AddListener(()=> {
                SoundManager.Instance.overridePlayOneShot(soundType);
                    });
        }
        else
        {
            Debug.LogError(gameObject.name+"Current Button is null,Please check !");
        }
    }
}
