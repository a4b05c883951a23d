/*
 * Moves the player left or right while a finger is on the screen. A touch on the left half moves
 * left and one on the right half moves right, at the speed PlayerInfo currently reports. The x
 * position is clamped to a range derived from the camera. Animator flags for running left, right
 * or idle follow the last recorded touch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerControl : MonoBehaviour
{
    private PlayerInfo playerInfo;
    public float tempSpeed;
    private float inputX;
    private float screenHalfWidthInWorldUnits;
    private float halfPlayerWidth;
    private float middlePoint;
    private float offset=1.68f;
    public float minSpeed = 4f;
    public float maxSpeed = 8f;
    public float currentSpeed;
    private Animator anim;

    /// <summary>
    /// Begins in the Ended phase, so the idle animation plays before the first touch.
    /// </summary>
    private Touch touch = new Touch { phase = TouchPhase.Ended };
    public float counter=0.1f;
    public float tempcounter = 0.1f;


    // Start is called before the first frame update
    void Start()
    {
        playerInfo = FindObjectOfType<PlayerInfo>();
        halfPlayerWidth = transform.localScale.x / 2f;
        // Half the camera's width in world units, widened by offset and narrowed by half the
        // player's scale. For example, aspect 0.5 and size 10 give 5 + 1.68 - half the width.
        screenHalfWidthInWorldUnits = Camera.main.aspect * Camera.main.orthographicSize + offset - halfPlayerWidth;
        anim = GetComponent<Animator>();
        // Integer division: a 1081-pixel-wide screen gives 540.
        middlePoint= Screen.width / 2;
        minSpeed = 4f;
        maxSpeed = 8f;
        currentSpeed = minSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        // Read every frame, so any speed set through PlayerInfo, such as by the healthy meter,
        // applies at once.
        tempSpeed = playerInfo.getPlayerMovementSpeed();
        touchMove();
        if (transform.position.x < -screenHalfWidthInWorldUnits)
        {
            transform.position = new Vector2(-screenHalfWidthInWorldUnits, transform.position.y);
        }
        if (transform.position.x > screenHalfWidthInWorldUnits)
        {
            transform.position = new Vector2(screenHalfWidthInWorldUnits, transform.position.y);
        }
    }

    private void FixedUpdate()
    {
        setAnimationState();
    }

    void setAnimationState()
    {

        // A touch exactly on middlePoint matches neither side and shows idle, just as it causes no
        // movement.
        if (touch.position.x < middlePoint && (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary))
        {
            anim.SetBool("isRunLeft", true);
            anim.SetBool("isRunRight", false);
            anim.SetBool("isIdle", false);
        }
        else if (touch.position.x > middlePoint && (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary))
        {
            anim.SetBool("isRunRight", true);
            anim.SetBool("isRunLeft", false);
            anim.SetBool("isIdle", false);
        }
        else
        {
            anim.SetBool("isRunLeft", false);
            anim.SetBool("isRunRight", false);
            anim.SetBool("isIdle", true);
        }
        
    }

    // player movement for touchscreen device
    void touchMove()
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch counts. With no touches, the field keeps its last value,
            // normally one in the Ended phase, so the animation returns to idle.
            touch = Input.GetTouch(0);
            if (touch.position.x < middlePoint)
            {
                characterMove(-1);
            }
            else if (touch.position.x > middlePoint)
            {
                characterMove(1);
            }
        }
    }

    private void characterMove(float horizontalInput)
    {
        if (horizontalInput < 0)
        {
            // Translate works in local space and is scaled by deltaTime, so speed is in units per
            // second.
            transform.Translate(Vector2.left * tempSpeed * Time.deltaTime);
        }
        else if (horizontalInput > 0)
        {
            transform.Translate(Vector2.right * tempSpeed * Time.deltaTime);
        }
    } 
}
