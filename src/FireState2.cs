/*
 * Boss attack state that fires one pooled bullet every 0.3 seconds after the first while sweeping
 * the aim back and forth between 130 and 230 degrees. After 15 seconds of firing it enters a
 * cooldown, and when that ends the sweep restarts at the minimum angle. It is one shared instance
 * whose fields EnterState resets. It switches to JumpState or FireState when switchState becomes 1
 * or 2.
 */
using UnityEngine;

public class FireState2 : StateStuff.State<Boss>
{
    static FireState2 instance;

    //pooler
    ObjectPooler objectPooler;

    public Transform player;

    const float radius = 1;

    float timeBtwShots;
    public float projectileSpeed;
    float intervalTimes;
    float minAngle;
    float maxAngle;
    float movingAngle;
    float cooldownTimer;
    bool coolDown = false;
    bool flipSpiralAttack = false;

    private FireState2()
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

    public static FireState2 Instance
    {
        get
        {
            if (instance == null)
            {
                new FireState2();
            }
            return instance;
        }
    }

    //entered
    public override void EnterState(Boss _owner)
    {
        objectPooler = ObjectPooler.Instance;

        player = GameObject.FindGameObjectWithTag("Player").transform;

        timeBtwShots = 15f;
        projectileSpeed = 13;
        intervalTimes = 0.5f;
        minAngle = 130f;
        maxAngle = 230f;
        // movingAngle starts at 110, below minAngle, so the first sweep climbs from 110 and only
        // turns around at 230.
        movingAngle = 110f;
        // The first cooldown lasts 5 seconds, and later ones last 2, because ending a cooldown
        // sets cooldownTimer to 2.
        cooldownTimer = 5f;
        coolDown = false;
        flipSpiralAttack = false;
    }

    //exited y
    public override void ExitState(Boss _owner)
    {

    }

    //update
    public override void UpdateState(Boss _owner)
    {
        if (_owner.switchState == 1)
        {
            _owner.stateMachine.ChangeState(JumpState.Instance);
        }
        else if (_owner.switchState == 2)
        {
            _owner.stateMachine.ChangeState(FireState.Instance);
        }

        timeBtwShots -= Time.deltaTime;

        if (timeBtwShots <= 0)
        {
            // timeBtwShots is set to 15 again when the cooldown ends, so each firing phase after a
            // cooldown gets a full 15 seconds.
            timeBtwShots = 15f;

            coolDown = true;
        }

        if (!coolDown)
        {
            spawnProjectilePattern2(_owner.gameObject);
        }
        else if (coolDown)
        {

            cooldownTimer -= Time.deltaTime;

            if (cooldownTimer <= 0)
            {
                // Ending the cooldown restarts the sweep from minAngle, climbing upward.
                coolDown = false;
                cooldownTimer = 2f;
                timeBtwShots = 15f;
                movingAngle = minAngle;
            }
        }


    }


    //make a loop that constantly spawns these bullets
    void spawnProjectilePattern2(GameObject _owner)
    {
        //angle step
        float angleStep = 10f;

        // The direction flips only at or past the limits. With a 10-degree step the angle goes
        // 110, 120 … 230, then 220 … 130 and back up, so both end angles are fired.
        if (movingAngle >= maxAngle)
        {
            flipSpiralAttack = true;
        }
        else if (movingAngle <= minAngle)
        {
            flipSpiralAttack = false;
        }

        // This countdown only advances while not cooling down, because the method is only called
        // then.
        intervalTimes -= Time.deltaTime;

        if (intervalTimes <= 0)
        {

            //the positions of the bullet
            float projectileDirXPos = _owner.transform.position.x + Mathf.Sin(movingAngle * Mathf.Deg2Rad) * radius;
            float projectileDirYPos = _owner.transform.position.y + Mathf.Cos(movingAngle * Mathf.Deg2Rad) * radius;

            Vector3 projectileVector = new Vector3(projectileDirXPos, projectileDirYPos, 0);
            Vector3 projectileMoveDir = (projectileVector - _owner.transform.position).normalized * projectileSpeed;

            //get game object from object pooler spawn from pool
            GameObject bullet = objectPooler.spawnFromPool("bossBullet", _owner.transform.position, Quaternion.identity);
            //get its velocity
            bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(projectileMoveDir.x, projectileMoveDir.y);

            if (!flipSpiralAttack)
            {
                movingAngle += angleStep;
            }
            else if (flipSpiralAttack)
            {
                movingAngle -= angleStep;
            }
            
            intervalTimes = 0.3f;
        }
    }
}
