/*
 * Moves the object around a loop of waypoints at moveSpeed. Waypoint positions are copied in
 * Start, so moving the waypoint transforms later does not change the path. The player is carried
 * by being parented to this object while inside its trigger. With moveWithPlayer, motion pauses
 * whenever the player leaves and resumes when the player enters. With flipTrue, the object turns
 * 180° about Y at each waypoint it reaches.
 */
using UnityEngine;

public class FollowPath : MonoBehaviour
{
    [SerializeField]
    private Transform[] waypoints;
    [SerializeField]
    private Vector3[] storeWaypoints;
    [SerializeField]
    private float moveSpeed = 2f;
    private int tempCounter = 0;

    private Vector2 startPosition;
    private int waypointIndex = 0;
    private bool m_FacingRight = true;
    private bool shouldMove = true;
    public bool flipTrue;
    public bool moveWithPlayer;

    // Use this for initialization
    private void Start()
    {
        startPosition = transform.position;
        for (int i = 0; i < waypoints.Length; i++)
        {
            // storeWaypoints must be at least as long as waypoints.
            storeWaypoints[i] = waypoints[i].position;

        }
        // Snaps to waypoint 0 after recording startPosition.
        transform.position = storeWaypoints[waypointIndex];
    }

    private void OnEnable()
    {
        if (moveWithPlayer)
        {
            shouldMove = false;
        }
    }

    // Update is called once per frame
    private void Update()
    {

        if (shouldMove)
        {
            Move();
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && moveWithPlayer)
        {
            shouldMove = true;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // The player is reparented on every frame it stays inside the trigger.
            other.transform.parent = gameObject.transform;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // On exit the player is moved to the scene root, not back to any earlier parent.
            other.transform.parent = null;
            if (moveWithPlayer)
            {
                shouldMove = false;
            }
        }
    }

    private void Move()
    {
        if (waypointIndex <= storeWaypoints.Length - 1)
        {
            transform.position = Vector2.MoveTowards(transform.position,
                storeWaypoints[waypointIndex],
                moveSpeed * Time.deltaTime);
        }

        if (transform.position == storeWaypoints[waypointIndex])
        {
            waypointIndex += 1;
            // Start puts the object exactly on waypoint 0, so the first Move reaches it with
            // tempCounter 0. This check skips a flip on that very first frame.
            if (tempCounter > 0 && flipTrue)
            {
                flip();
            }
        }

        // Wraps around, so three waypoints are visited 0, 1, 2, 0, and so on.
        if (waypointIndex == storeWaypoints.Length)
        {
            waypointIndex = 0;
        }
        tempCounter += 1;

    }

    void flip()
    {
        m_FacingRight = !m_FacingRight;
        transform.Rotate(0f, 180f, 0f);
    }

}
