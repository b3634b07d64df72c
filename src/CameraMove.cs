/*
 * The camera follows the object tagged "Player", keeping within the GameManager's room bounds. It
 * starts at the GameManager's respawn camera position.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    private Transform target;
    public float smoothing;
    public Vector2 maxPosition;
    public Vector2 minPosition;
    private GameManager gm;

    void Awake()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();
        // The bounds are Vector2 values copied once here, so later changes to the GameManager's
        // fields are not picked up.
        minPosition = gm.minPosition;
        maxPosition = gm.maxPosition;
        // A z of -10 keeps the camera behind the 2D scene. FixedUpdate keeps this z for every
        // target.
        transform.position = new Vector3(gm.respawnCameraPosition.x, gm.respawnCameraPosition.y, -10);
    }
    void FixedUpdate()
    {
        if(transform.position != target.position)
        {
            Vector3 targetPosition = new Vector3(target.position.x, target.position.y, transform.position.z);
            targetPosition.x = Mathf.Clamp(targetPosition.x, minPosition.x, maxPosition.x);
            targetPosition.y = Mathf.Clamp(targetPosition.y, minPosition.y, maxPosition.y);

            // Each physics step covers a fixed fraction of the remaining distance. For example,
            // smoothing 0.1 closes 10% of the gap per step, 1 snaps straight to the target, and 0
            // never moves.
            transform.position = Vector3.Lerp(transform.position, targetPosition, smoothing);
        }
    }
}
