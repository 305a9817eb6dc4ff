/*
 * A switch that plays its Show or Hide animation and passes the on/off value to the move flag of a
 * LadderProp or of iron bricks, chosen by propType.
 */
using UnityEngine;

public class OpenProp1 : MonoBehaviour
{
    public PropType propType;

    public LadderProp ladderProp;

    public iron_brickProp ironBrickProp;

    public iron_brickProp[] iron_BrickProps;
    
    private Animator animator;

    public int curCount;
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void Show(bool value)
    {
        // Returns early when the animator already sits in the requested state, so a repeated
        // trigger does not restart the animation. Any other state falls through.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Show"))
        {
            if (value)
            {
                return;
            }
        }
        else if(animator.GetCurrentAnimatorStateInfo(0).IsName("Hide"))
        {
            if (!value)
            {
                return;
            }
        }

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
                ladderProp.move = value;
                break;
            case PropType.iron_brick:
                // A non-empty array drives every brick in it and ignores ironBrickProp. Only an
                // empty array falls back to the single field.
                if (iron_BrickProps.Length != 0)
                {
                    for (int i = 0; i < iron_BrickProps.Length; i++)
                    {
                        iron_BrickProps[i].move = value;
                    }
                }
                else
                {
                    ironBrickProp.move = value;
                }
                break;
        }
    }
}
