/*
 * Each frame, rayCount+1 rays are fanned across fov degrees around a facing direction, each up to
 * viewDistance long. contact is set if any ray's first hit is an object named "Player". The facing
 * is this object's own up axis plus an offset chosen by view. The end point of each ray is stored
 * in a local vertices array, with the origin at index 0.
 */
using UnityEngine;

public class FieldOfView : MonoBehaviour
{
    public float fov = 90f;
    public int rayCount = 50;
    public float viewDistance = 5f;
    public enum viewDirection { up, down, left, right }
    public viewDirection view = viewDirection.up;
    public bool contact = false;

    Vector3 origin;

    void Start()
    {
        
    }

    void Update()
    {
        // Cleared first, so contact reflects only this frame's rays.
        contact = false;

        // The start is the up-axis angle plus the view offset plus half the fov, and rays step
        // clockwise by fov/rayCount. Unrotated, view up, fov 90 and rayCount 50 gives 135°, then
        // 133.2°, and so on down to 45°.
        float startingAngle = GetStartingAngle(transform.TransformDirection(Vector2.up)) + GetDirection(view) + fov/2f;

        float angle = fov / rayCount;
        origin = this.transform.position;
        Vector3[] vertices = new Vector3[rayCount + 2];
        Vector2[] uv = new Vector2[vertices.Length];

        vertices[0] = origin;

        int vertexIndex = 1;
        // The bound i <= rayCount gives rayCount+1 rays. These fill vertices indices 1 to
        // rayCount+1.
        for (int i = 0; i <= rayCount; i++)
        {
            Vector3 vertex;
            RaycastHit2D raycastHit2d = Physics2D.Raycast(origin, GetVectorFromAngle(startingAngle), viewDistance);
            if (raycastHit2d.collider == null)
            {
                vertex = origin + GetVectorFromAngle(startingAngle) * viewDistance;
            }
            else
            {
                // A ray reports only the first collider it meets, so an obstacle in front hides
                // the player. The match is on the object name, not its tag.
                if (raycastHit2d.transform.name == "Player")
                {
                    contact = true;
                }
                vertex = raycastHit2d.point;
            }
            vertices[vertexIndex] = vertex;
            vertexIndex++;

            startingAngle -= angle;
        }
    }

    private Vector3 GetVectorFromAngle(float angle)
    {
        float angleRad = angle * (Mathf.PI / 180f);
        return new Vector3(Mathf.Cos(angleRad), Mathf.Sin(angleRad));
    }

    /// <summary>
    /// Converts a direction to degrees in the range 0 to 360, counterclockwise from +x.
    /// </summary>
    private float GetStartingAngle(Vector3 dir)
    {
        dir = dir.normalized;
        float n = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        if (n < 0)
        {
            n += 360;
        }
        return n;
    }

    public float GetDirection(viewDirection x)
    {
        // Positive is counterclockwise, so left adds 90 and right subtracts 90. Any value not
        // listed falls to up.
        switch (x)
        {
            default:
            case viewDirection.up: return 0f;
            case viewDirection.down: return 180f;
            case viewDirection.left: return 90f;
            case viewDirection.right: return -90f;
        }
    }
}
