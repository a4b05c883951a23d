/*
 * Aims a tank's turret at the boss every frame. It fires a pooled bullet and muzzle effect when
 * the parent's collision check reports both a player touch and a landing and the half-second timer
 * has run out. After firing it resets the timer and clears both flags, so each shot needs a fresh
 * touch.
 */
using UnityEngine;

public class tankTurretRotate : MonoBehaviour
{
    private ObjectPooler objectPooler;
    private tankCollisonCheck tankCollisionCheck;
    public Transform target;
    public Transform shotPoint;
    private float speed = 5f;
    private float time = 0.5f;
    private float offset = -90f;

    private void OnEnable()
    {

    }

    // Start is called before the first frame update
    void Start()
    {
        objectPooler = ObjectPooler.Instance;
        // Expects the parent object to carry the tankCollisonCheck component.
        tankCollisionCheck = transform.parent.GetComponent<tankCollisonCheck>();
        target = GameObject.FindGameObjectWithTag("boss").transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.activeInHierarchy == true)
        {
            Vector2 direction = (Vector2)target.position - new Vector2(transform.position.x, transform.position.y);
            // Atan2 measures the direction's angle from +x, and the -90 offset turns the turret so
            // its up axis points at the boss; a target straight above gives 90 + -90 = 0.
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, angle + offset));

            // The timer keeps falling while the turret waits and can go well below zero, so a
            // touch that comes later fires at once.
            time -= Time.deltaTime;

            if (tankCollisionCheck.getCollisionPlayerCheck() == true && tankCollisionCheck.getGroundedCheck() == true  && time <= 0)
            {
                FindObjectOfType<AudioManager>().Play("tank");
                objectPooler.spawnFromPool("tankBullet", shotPoint.position, transform.rotation);
                objectPooler.spawnFromPool("turrentEffect", shotPoint.position, transform.rotation);
                time = 0.5f;
                tankCollisionCheck.setCollisionPlayerCheck(false);
                tankCollisionCheck.setGroundedCheck(false);
            }
        }
    }
}
