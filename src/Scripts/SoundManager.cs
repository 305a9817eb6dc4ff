/*
 * Persistent singleton that owns the background AudioSource and a mute flag saved in PlayerPrefs
 * under musicKey, where 1 means muted and 0 or absent means unmuted. Start plays the source and
 * applies the saved flag. ChangeStatus flips the flag, refreshes an optional button sprite and
 * re-applies mute. overridePlayOneShot plays the clip indexed by SoundType unless the source is
 * muted.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    private static SoundManager instance;

    private const string musicKey = "musicKey";

    public AudioClip[] audioClips;

    AudioSource audioSource;

    public Sprite[] MusicButton;

    private SoundManager() { }

    public static SoundManager Instance
    {
        get
        {
            if (!instance)
            {
                instance = new GameObject("SoundManager").AddComponent<SoundManager>();
            }
            return instance;
        }
    }

    private void Awake()
    {
        if (!instance)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A second instance is destroyed at once, so only the first one and its AudioSource
            // survive.
            DestroyImmediate(gameObject);
        }
    }

    public bool mute
    {
        get
        {
            return PlayerPrefs.GetInt(musicKey, 0) == 1 ? true : false;
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt(musicKey, 1);
            }
            else
            {
                PlayerPrefs.SetInt(musicKey, 0);
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.Play();
        UpdateStatus();
    }

    public void ChangeStatus(Image image = null)
    {
        // The flag is written to PlayerPrefs first, so both status updates read the new value.
        mute = !mute;
        if (image != null)
        {
            UpdateStatus(image);
        }
        UpdateStatus();
    }

    private void UpdateStatus()
    {
        if (mute)
        {
            audioSource.mute = true;
        }
        else
        {
            audioSource.mute = false;
        }
    }
    
    public void UpdateStatus(Image image)
    {
        if (mute)
        {
            // MusicButton[1] is shown when muted and [0] otherwise, so the array needs at least
            // two sprites.
            image.sprite = MusicButton[1];
        }
        else
        {
            image.sprite = MusicButton[0];
        }
    }

    public void overridePlayOneShot(SoundType soundType)
    {
        if (!audioSource.mute)
        {
            // The enum's integer value indexes audioClips directly, so SoundType order must match
            // the clip array.
            audioSource.PlayOneShot(audioClips[(int)soundType]);
        }

        print(soundType.ToString());
    }
}
