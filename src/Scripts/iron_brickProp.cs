/*
 * Moves Obj between Start and End each frame at smooth units per second. Auto mode ping-pongs,
 * reversing only when a MoveTowards step lands exactly on an end. Manual mode follows move, which
 * OpenProp1 and OpenProp2 set: true heads to End and false returns to Start.
 */
using UnityEngine;

public class iron_brickProp : MonoBehaviour
{
    public Transform Start;
    public Transform End;
    public GameObject Obj;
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
                // MoveTowards stops exactly on the target rather than overshooting, which lets
                // this equality test detect arrival.
                Obj.transform.position = Vector3.MoveTowards(Obj.transform.position, End.position, Time.deltaTime * smooth);
                if (Obj.transform.position == End.position)
                {
                    startToEnd = false;
                }
            }
            else
            {
                Obj.transform.position = Vector3.MoveTowards(Obj.transform.position, Start.position, Time.deltaTime * smooth);
                if (Obj.transform.position == Start.position)
                {
                    startToEnd = true;
                }
            }
        }
        else
        {
            // move is rechecked every frame, so toggling the switch mid-travel reverses the brick
            // at once.
            if (move)
            {
                Obj.transform.position = Vector3.MoveTowards(Obj.transform.position, End.position, Time.deltaTime * smooth);
            }
            else
            {
                Obj.transform.position = Vector3.MoveTowards(Obj.transform.position, Start.position, Time.deltaTime * smooth);
            }
        }
    }
}
