/*
 * Boss attack state that fires two fanned volleys of pooled bullets every three seconds, half a
 * second apart. It hands control to JumpState or FireState2 when the boss's switchState becomes 1
 * or 3. One shared instance is reused, so EnterState resets every timer and count each time the
 * state is entered.
 */
using UnityEngine;

public class FireState : StateStuff.State<Boss>
{
    static FireState instance;

    //pooler
    ObjectPooler objectPooler;

    public Transform player;

    const float radius = 1;

    float timeBtwShots;
    public int numOfProjectiles1;
    public int numOfProjectiles2;
    public float projectileSpeed;

    float intervalShots;

    bool flipShotsAngle;

    bool activateShots = false;

    /// <summary>
    /// The private constructor keeps creation inside Instance, and only the first object built is
    /// stored.
    /// </summary>
    private FireState()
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

    public static FireState Instance 
    {
        get
        {
            if (instance == null)
            {
                new FireState();
            }
            return instance;
        }
    }

    /// <summary>
    /// State is reset on every entry because the single instance still holds the values from its
    /// previous run.
    /// </summary>
    public override void EnterState(Boss _owner)
    {
        objectPooler = ObjectPooler.Instance;

        player = GameObject.FindGameObjectWithTag("Player").transform;

        timeBtwShots = 3f;
        numOfProjectiles1 = 8;
        numOfProjectiles2 = 10;
        projectileSpeed = 8;

        intervalShots = 0.5f;
        flipShotsAngle = false;
        activateShots = false;
    }

    //exited y
    public override void ExitState(Boss _owner)
    {

    }

    //update
    public override void UpdateState(Boss _owner)
    {
        // No return follows the state change, so the timers and firing below still run this frame.
        if (_owner.switchState == 1)
        {
            _owner.stateMachine.ChangeState(JumpState.Instance);
        }
        else if (_owner.switchState == 3)
        {
            _owner.stateMachine.ChangeState(FireState2.Instance);
        }

        timeBtwShots -= Time.deltaTime;

        // Trace from entry: the timer triggers at 3 s, the first volley fires at 3.5 s and the
        // second at 4.0 s. The timer has already restarted at 3 s, so the next burst triggers at 6
        // s.
        if (timeBtwShots <= 0)
        {
            timeBtwShots = 3f;

            activateShots = true;

        }

        //check
        if (activateShots)
        {
            intervalShots -= Time.deltaTime;

            if (intervalShots <= 0)
            {
                // The two volleys alternate. The first starts at 130 degrees with a 96-degree
                // spread, and the second starts at 100 degrees with 140. After the second, the
                // burst ends until the timer fires again.
                if (!flipShotsAngle)
                {
                    spawnProjectilePattern(numOfProjectiles1, _owner.gameObject, 96f, 130f);

                    flipShotsAngle = true;
                }
                else
                {
                    spawnProjectilePattern(numOfProjectiles2, _owner.gameObject, 140f, 100f);

                    flipShotsAngle = false;
                    activateShots = false;
                }

                intervalShots = 0.5f;
            }
        }
    }

    /// <summary>
    /// The loop includes both ends, so it spawns _numOfProjectiles + 1 bullets. For 8 over 96
    /// degrees the step is 12, giving 9 bullets at 130, 142 … 226. For 10 over 140 the step is 14,
    /// giving 11 bullets from 100 to 240.
    /// </summary>
    void spawnProjectilePattern(int _numOfProjectiles, GameObject _owner, float _angleStep, float _angle)
    {
        float angleStep = _angleStep / _numOfProjectiles;
        float angle = _angle;

        for (int i = 0; i <= _numOfProjectiles; i++)
        {
            // Angles are measured from straight up, with Sin for x and Cos for y, so 180 aims
            // straight down. A point on a unit circle around the boss minus the boss position,
            // normalised, gives the direction, which is scaled to projectileSpeed.
            float projectileDirXPos = _owner.transform.position.x + Mathf.Sin(angle * Mathf.Deg2Rad) * radius;
            float projectileDirYPos = _owner.transform.position.y + Mathf.Cos(angle * Mathf.Deg2Rad) * radius;

            Vector3 projectileVector = new Vector3(projectileDirXPos, projectileDirYPos, 0);
            Vector3 projectileMoveDir = (projectileVector - _owner.transform.position).normalized * projectileSpeed;

            //get game object from object pooler spawn from pool
            GameObject bullet = objectPooler.spawnFromPool("bossBullet", _owner.transform.position, Quaternion.identity);
            //get its velocity
            bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(projectileMoveDir.x, projectileMoveDir.y);

            angle += angleStep;
        }
    }

}
