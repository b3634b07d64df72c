using UnityEngine;

public class Spring : MonoBehaviour
{
    //the direction can be changed depending on what the direction is if it is not the normal direction.
    public enum viewDirection { up, down, left, right }; 

    public float speed = 1f; //How fast the force is exterted vertical on the player
    public BoxCollider2D springHitBox;
    public viewDirection view;
    public bool check = false;
    private Vector2 direction;
    private Vector2 position;

    private void Start()
    {
        direction = GetDirection(view);
        position = transform.position;
    }

    private void Update()
    {
        position = transform.position;
    }

    private void OnTriggerEnter2D(Collider2D hitInfo)
    {
        if (hitInfo.gameObject.tag == "Player")
        {

            // Sets the velocity outright, so any speed the player had is replaced; it launches
            // along the spring's own up vector, not along view.
            hitInfo.gameObject.GetComponent<Rigidbody2D>().velocity = transform.up * speed;
        }
    }

    /// <summary>
    /// An unknown value falls back to up, the same as viewDirection.up.
    /// </summary>
    public Vector2 GetDirection(viewDirection x)
    {
        switch (x)
        {
            case viewDirection.up:
                return Vector2.up;
            case viewDirection.down:
                return -Vector2.up;
            case viewDirection.left:
                return Vector2.left;
            case viewDirection.right:
                return Vector2.right;
            default:
                return Vector2.up;
        }
    }
}
