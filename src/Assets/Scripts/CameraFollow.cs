/*
 * Keeps the camera near GameUI's current player, moving only once the player strays more than 1.5
 * units on an axis. It runs in LateUpdate so it sees the player's position after that frame's
 * movement, and it applies the vertical correction before the horizontal one.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    Camera cameraFollow;
    GameUI gameUI;
    float offsetx;
    float offsety;
    public float smooth;
    private void Awake()
    {
        cameraFollow = GetComponent<Camera>();
        gameUI = FindObjectOfType<GameUI>();
    }
    private void LateUpdate()
    {
        offsety = cameraFollow.transform.position.y - gameUI.curPlayer.transform.position.y;
        if (offsety > 1.5)
        {
            // Lerp with t = deltaTime × smooth closes a fraction of the remaining gap each frame.
            // For example, smooth 5 at 50 fps gives t = 0.1, so the camera covers 10% per frame; z
            // is pinned to -10.
            cameraFollow.transform.position = Vector3.Lerp(transform.position, new Vector3(gameUI.curPlayer.transform.position.x, gameUI.curPlayer.transform.position.y+1.5f, -10), Time.deltaTime*smooth);
        }
        else if (offsety < -1.5)
        {
            cameraFollow.transform.position = Vector3.Lerp(transform.position, new Vector3(gameUI.curPlayer.transform.position.x, gameUI.curPlayer.transform.position.y + 1.5f, -10), Time.deltaTime * smooth);
        }
        // Recomputed from the position just set above, so the horizontal check sees that frame's
        // vertical adjustment.
        offsetx = cameraFollow.transform.position.x - gameUI.curPlayer.transform.position.x;
        if (offsetx > 1.5)
        {
            cameraFollow.transform.position = Vector3.Lerp(transform.position, new Vector3(gameUI.curPlayer.transform.position.x+1.5f, gameUI.curPlayer.transform.position.y, -10), Time.deltaTime * smooth);
        }
        else if (offsetx < -1.5)
        {
            cameraFollow.transform.position = Vector3.Lerp(transform.position, new Vector3(gameUI.curPlayer.transform.position.x+1.5f, gameUI.curPlayer.transform.position.y, -10), Time.deltaTime * smooth);
        }
    }
}
