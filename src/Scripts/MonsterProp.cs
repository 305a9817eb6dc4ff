/*
 * Patrols an object between Start and End like LadderProp, but in auto mode it also flips
 * horizontal scale to face its direction of travel. No tag is set.
 */
using UnityEngine;

public class MonsterProp : MonoBehaviour
{
    public Transform Start;
    public Transform End;
    public GameObject ladderObj;
    public bool move;
    public bool auto;
    public float smooth;

    bool startToEnd = true;

    private void Update()
    {
        if (auto)
        {
            if (startToEnd)
            {
                // A negative x scale of -0.7 mirrors the sprite while heading to End; 0.7 restores
                // it toward Start.
                ladderObj.transform.localScale = new Vector2(-0.7f , 0.7f);
                ladderObj.transform.position = Vector3.MoveTowards(ladderObj.transform.position, End.position, Time.deltaTime * smooth);
                if (ladderObj.transform.position == End.position)
                {
                    startToEnd = false;
                }
            }
            else
            {
                ladderObj.transform.localScale = new Vector2(0.7f, 0.7f);
                ladderObj.transform.position = Vector3.MoveTowards(ladderObj.transform.position, Start.position, Time.deltaTime * smooth);
                if (ladderObj.transform.position == Start.position)
                {
                    startToEnd = true;
                }
            }
        }
        else
        {
            // Manual mode leaves the scale untouched, so facing does not follow movement here.
            if (move)
            {
                ladderObj.transform.position = Vector3.MoveTowards(ladderObj.transform.position, End.position, Time.deltaTime * smooth);
            }
            else
            {
                ladderObj.transform.position = Vector3.MoveTowards(ladderObj.transform.position, Start.position, Time.deltaTime * smooth);
            }
        }

    }
}
