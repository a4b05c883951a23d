using UnityEngine;

/// <summary>
/// Boss pattern that jumps and slides toward the player's x position every few seconds.
/// </summary>
public class JumpState : StateStuff.State<Boss>
{
    static JumpState instance;

    //rigidbody
    Rigidbody2D rigid;

    public Transform player;

    bool activateJump = false;
    Vector2 target;

    public float speed = 7;
    public float jumpForce = 600f;

    /// <summary>
    /// These values are not reset on entry, so the timers carry over between visits. The first jump
    /// comes after 4 s and lasts 4 s; later ones come every 5 s and last 3 s.
    /// </summary>
    float timeBtwJump = 4f;
    float jumpMove = 4;
    private JumpState()
    {
        //if instance is not null, then any variables set in the constructor
        //are going to be over the set default variables after this line
        //so exit out
        if (instance != null)
        {
            return;
        }

        //if instance is null, then the constructor will execute like it should
        instance = this;
    }

    public static JumpState Instance
    {
        get
        {
            if (instance == null)
            {
                new JumpState();
            }
            return instance;
        }
    }

    //entered
    public override void EnterState(Boss _owner)
    {
        // Gravity is only on while this state is active, and exit turns it off so the firing
        // states can stay still.
        player = GameObject.FindGameObjectWithTag("Player").transform;

        //rigidbody
        rigid = _owner.GetComponent<Rigidbody2D>();
        rigid.gravityScale = 0.5f;
    }

    //exited
    public override void ExitState(Boss _owner)
    {
        //set to 0f
        rigid.gravityScale = 0f;
    }

    public override void UpdateState(Boss _owner)
    {
        if (_owner.switchState == 2)
        {
            _owner.stateMachine.ChangeState(FireState.Instance);
        }
        else if (_owner.switchState == 3)
        {
            _owner.stateMachine.ChangeState(FireState2.Instance);
        }

        //tiemr
        timeBtwJump -= Time.deltaTime;

        //jump forward
        if (timeBtwJump <= 0)
        {
            //from current position
            target = new Vector2(player.position.x, _owner.transform.position.y);

            rigid.AddForce(Vector2.up * jumpForce);

            activateJump = true;

            timeBtwJump = 5f;
        }

        if (activateJump)
        {
            jumpMove -= Time.deltaTime;

            // The horizontal move stops once the jump time runs out, even if the target has not
            // been reached.
            if (jumpMove >= 0)
            {
                _owner.transform.position = Vector2.MoveTowards(_owner.transform.position, target, speed * Time.deltaTime);
            }
            else
            {
                jumpMove = 3f;
                activateJump = false;
            }
            
                
            


        }
    }
}
