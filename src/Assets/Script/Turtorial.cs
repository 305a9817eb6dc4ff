/*
 * Runs a one-time, four-step tutorial: each step's button hides its panel and shows the next
 * (left, right, swap, jump), and the jump button hides this object and stores completion in
 * PlayerPrefs so later runs skip it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Turtorial : MonoBehaviour
{
    private const string TurtorialStart = "TurtorialStart";

    public GameObject left, right, swap, jump;
    public Button leftc, rightc, swapc, jumpc;
    public bool Show
    {
        get
        {
            // Any stored value other than 1, including the default 0 when the key is unset, keeps
            // the tutorial showing.
            if (PlayerPrefs.GetInt(TurtorialStart, 0) != 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        set
        {
            // False stores 1, marking it done; true stores 0, so it shows again.
            PlayerPrefs.SetInt(TurtorialStart, value.Equals(false) ? 1 : 0);
        }
    }
    void Start()
    {
        if (!Show) return;
        left.SetActive(true);

        leftc.onClick.AddListener(() =>
        {
            left.SetActive(false);
            right.SetActive(true);
        });

        rightc.onClick.AddListener(() =>
        {
            right.SetActive(false);
            swap.SetActive(true);
        });

        swapc.onClick.AddListener(() =>
        {
            swap.SetActive(false);
            jump.SetActive(true);
        });

        jumpc.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
            Show = false;
        });
    }

}
