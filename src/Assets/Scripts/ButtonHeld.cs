/*
 * Tracks a press on a UI element as a three-state flag that GameUI polls: DOWN on press, HELD
 * after 0.3 seconds of continuous press, RELEASE when the pointer lifts.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonHeld : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Countdown in seconds, reset to 0.3 on every press and release.
    /// </summary>
    private float timeToHeld = 0.3f;
    public ButtonType buttonType;
    private bool isCount = false;
    void Update()
    {
        if(isCount)
        {
            timeToHeld -= Time.deltaTime;
            if(timeToHeld < 0)
            {
                timeToHeld = 0;
                buttonType = ButtonType.HELD;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        timeToHeld = 0.3f;
        isCount = true;
        buttonType = ButtonType.DOWN;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        timeToHeld = 0.3f;
        isCount = false;
        buttonType = ButtonType.RELEASE;
    }
}
