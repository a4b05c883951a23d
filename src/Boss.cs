using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Boss driven by a state machine; switchState 1 is jumping, 2 and 3 are the two firing patterns,
/// and a new pattern is picked every 20 seconds.
/// </summary>
public class Boss : MonoBehaviour
{
    //object pooler
    ObjectPooler objectPooler;
    
    //player info
    PlayerInfo playerInfo;

    

    //other stuff
    public Transform spawnPosition;

    //state machine
    public StateStuff.StateMachine<Boss> stateMachine { get; set; }

    public int switchState = 1;
    int previousAssignedPattern = 1;
    public float gameTimer = 20f;
    public GameObject health;
    public Image healthFill;
    public int seconds;

    public int bossHealth = 5;
    bool getHit = false;

    bool bossDied = false;
    public bool objectWithinColl = false;
    /// <summary>
    /// Runs on every activation, so the state, position, health and timer are reset each time the
    /// boss is brought back.
    /// </summary>
    private void OnEnable()
    {
        stateMachine = new StateStuff.StateMachine<Boss>(this);

        stateMachine.ChangeState(JumpState.Instance);

        //spawn at this position
        gameObject.transform.position = spawnPosition.position;

        bossDied = false;
        bossHealth = 5;
        objectWithinColl = false;
        gameTimer = 20f;
        health.SetActive(true);
    }
    // Start is called before the first frame update
    void Start()
    {
        objectPooler = ObjectPooler.Instance;

        playerInfo = FindObjectOfType<PlayerInfo>();
    }

    // Update is called once per frame
    void Update()
    {
        gameTimer -= Time.deltaTime;
        // The firing patterns pin the boss to its spawn point; only the jump state lets it move.
        if (switchState == 2 || switchState == 3)
        {
            gameObject.transform.position = spawnPosition.position;
        }
        // switchState is only changed here, and the current state reads it on its next update to
        // switch.
        if (gameTimer <= 0)
        {
            switchState = getRandomAssignPattern();
            gameTimer = 20f;
        }
        stateMachine.Update();

        healthDisplay();
        // Each shell hit takes one health, and two hits in one frame can take it below 0, so the
        // boss dies at 0 or less and the bar is hidden from then on.
        if (bossHealth <= 0)
        {
            bossDied = true;
            health.SetActive(false);
        }
    }


    public void healthDisplay()
    {
        // Five hits fill the bar; for example 3 health gives 0.6.
        healthFill.fillAmount = bossHealth / 5f;
        if (bossHealth > 3)
        {
            healthFill.color = Color.green;
        }
        else if (bossHealth <= 3 && bossHealth > 1)
        {
            healthFill.color = Color.yellow;
        }
        else if (bossHealth == 1)
        {
            healthFill.color = Color.red;
        }
    }

    /// <summary>
    /// Returns 1, 2 or 3 (the upper bound of the int range is exclusive), never the same value
    /// twice in a row.
    /// </summary>
    int getRandomAssignPattern()
    {
        int newAssignedPattern = Random.Range(1, 4);

        while(newAssignedPattern == previousAssignedPattern)
        {
            newAssignedPattern = Random.Range(1, 4);
        }

        previousAssignedPattern = newAssignedPattern;

        return newAssignedPattern;
    }

    //setgetHit
    public void setGetHit(bool getHit)
    {
        this.getHit = getHit;
    }

    //set bossdied
    public void setBossDied(bool setDied)
    {
        bossDied = setDied;
    }

    public bool getBossDied()
    {
        return bossDied;
    }

    public void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            playerInfo.setPlayerHealth(1);
        }

        if (other.gameObject.tag == "tankBullet")
        {
            bossHealth -= 1;
        }

        
    }

}
