/*
 * Like OpenProp1 but without the already-in-state guard. Every call records curState, replays Show
 * or Hide, and forwards the value to fire props or one iron brick. Ladder and any other type only
 * animate.
 */
using UnityEngine;

public class OpenProp2 : MonoBehaviour
{
    public PropType propType;
    Animator animator;
    public FireProp[] fireProps;
    public FireProp fireProp;
    public iron_brickProp iron_Brick;
    public bool curState;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void Show(bool value)
    {
        curState = value;

        if (value)
        {
            animator.Play("Show");
        }
        else
        {
            animator.Play("Hide");
        }

        switch (propType)
        {
            case PropType.Ladder:
                break;
            case PropType.Fire:
                // An empty array falls back to fireProp. Since FireProp inverts its flag, true
                // switches the fire objects off.
                if (fireProps.Length != 0)
                {
                    for (int i = 0; i < fireProps.Length; i++)
                    {
                        fireProps[i].Show(value);
                    }
                }
                else 
                {
                    fireProp.Show(value);
                }
                break;
            case PropType.iron_brick:
                iron_Brick.move = value;
                break;
        }
    }
}
