using UnityEngine;

/*
Script to flip certain enemy to left or right if they get to edge of platform
*/
public class goombaMove : MonoBehaviour {

    public float speed;
    public bool enableFallOff = true;
    public int fallBoundary = -3;

    //float distance to raycasts y
    public float groundDistance;
    //float distance to raycasts x
    public float leftDistance;
    public float rightDistance;
    //creates layer mask
    public LayerMask WhatIsTurn;

    /// <summary>
    /// Starts false even though the walk is along local right; flips use this flag, not the real
    /// facing.
    /// </summary>
    private bool movingRight;    //moving to right side
    private bool directionCheck; //flip direction

    private bool walkEnabled;

    //different raycast targets
    public Transform groundDetection;
    public Transform wallDetectionRight;
    public Transform wallDetectionLeft;

    /// <summary>
    /// Walking only starts once a camera has rendered the object, and stays enabled after it leaves
    /// view.
    /// </summary>
    void OnBecameVisible ()
    {
        //check to see if object is active in the camera
        walkEnabled = true;
    }

    private void Update ()
    {
        // death from falling
        if (transform.position.y <= fallBoundary)
        {
            Destroy (this.gameObject);
        }

        if (walkEnabled)
        {
            //enemy walking mechanics
            transform.Translate (Vector2.right * speed * Time.deltaTime);

            RaycastHit2D groundInfo = Physics2D.Raycast (groundDetection.position, Vector2.down, groundDistance,WhatIsTurn);
            RaycastHit2D wallLeftInfo = Physics2D.Raycast (wallDetectionLeft.position, Vector2.left, leftDistance, WhatIsTurn);
            RaycastHit2D wallRightInfo = Physics2D.Raycast (wallDetectionRight.position, Vector2.right, rightDistance, WhatIsTurn);

            // Without fall-off the enemy turns around when no ground is found below its ground
            // probe.
            if (enableFallOff == false && !groundInfo.collider)
            {
                if (movingRight == true)
                {
                    transform.eulerAngles = new Vector3 (0, -180, 0);
                    movingRight = false;
                }
                else
                {
                    transform.eulerAngles = new Vector3 (0, 0, 0);
                    movingRight = true;
                }
            }

            // The two wall probes are checked on alternate frames via directionCheck.
            if (directionCheck == false && !wallLeftInfo.collider)
            {
                if (movingRight == true)
                {
                    transform.eulerAngles = new Vector3 (0, -180, 0);
                    movingRight = false;
                }
                else
                {
                    transform.eulerAngles = new Vector3 (0, 0, 0);
                    movingRight = true;
                }
                directionCheck = true;

            }
            if (directionCheck == true)
            {
                if (!wallRightInfo.collider)
                {
                    if (movingRight == true)
                    {
                        transform.eulerAngles = new Vector3 (0, -180, 0);
                        movingRight = false;
                    }
                    else
                    {
                        transform.eulerAngles = new Vector3 (0, 0, 0);
                        movingRight = true;
                    }
                }

                // Always cleared here, so the next frame checks the left probe again.
                directionCheck = false;
            }

        }
    }
}
