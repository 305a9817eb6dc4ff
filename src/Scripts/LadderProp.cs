/*
 * Moves a platform between two marker transforms each frame at smooth units per second, and tags
 * it "Ladder" on Awake. With auto set it ping-pongs, turning back only when it lands exactly on an
 * end. Otherwise the move flag, which OpenProp1 sets, picks the end it heads for.
 */
using UnityEngine;

public class LadderProp : MonoBehaviour
{
    public Transform Start;
    public Transform End;
    public GameObject ladderObj;
    public bool move;
    public bool auto;
    public float smooth;

    bool startToEnd = true;

    private void Awake()
    {
        ladderObj.gameObject.tag = "Ladder";
    }

    private void Update()
    {
        if (auto)
        {
            if (startToEnd)
            {
                // MoveTowards never overshoots. With smooth 2 at 60 fps it steps about 0.033 per
                // frame and finishes exactly on End, which the equality check relies on.
                ladderObj.transform.position = Vector3.MoveTowards(ladderObj.transform.position, End.position, Time.deltaTime * smooth);
                if (ladderObj.transform.position == End.position)
                {
                    startToEnd = false;
                }
            }
            else
            {
                ladderObj.transform.position = Vector3.MoveTowards(ladderObj.transform.position, Start.position, Time.deltaTime * smooth);
                if (ladderObj.transform.position == Start.position)
                {
                    startToEnd = true;
                }
            }
        }
        else
        {
            // Manual mode reads move every frame, so flipping it mid-travel reverses at once.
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
