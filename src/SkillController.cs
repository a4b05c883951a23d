/*
 * Wires a UI button to an umbrella skill with a cooldown. A click activates the umbrella shield
 * object under the player and starts the cooldown. Update then fills the cooldown image from 0 to
 * 1 over cooldown seconds and keeps the button disabled until the image is full.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillController : MonoBehaviour
{
    private ObjectPooler objectPooler;
    public GameObject umbrellaShield;
    public Transform player;
    public Button skillBtn;
    public Image imgCooldown;

    public float cooldown = 30;
    private bool isCooldown;
    public float duration = 7;

    void Start()
    {
        skillBtn.onClick.AddListener(umbrellaSkill);
        player = GameObject.FindGameObjectWithTag("Player").transform;
        objectPooler = ObjectPooler.Instance;
    }

    void Update()
    {
        if (isCooldown)
        {
            skillBtn.interactable = false;
            // Adding 1/cooldown per second fills the image in cooldown seconds; with 30, each
            // second adds about 0.033.
            imgCooldown.fillAmount += 1 / cooldown * Time.deltaTime;

            if (imgCooldown.fillAmount >= 1)
            {
                // Resetting the fill to 0 leaves the image empty, ready for the next cooldown.
                imgCooldown.fillAmount = 0;
                skillBtn.interactable = true;
                isCooldown = false;
            }
        }
    }

    void umbrellaSkill()
    {
        isCooldown = true;
        skill();
    }

    /// <summary>
    /// Creates a shield as a child of the player and destroys it after duration seconds; this only
    /// happens when the method is started as a coroutine.
    /// </summary>
    public IEnumerator activateSkill()
    {
        GameObject newShield = Instantiate(umbrellaShield, player.transform.localPosition, Quaternion.identity);
        newShield.transform.SetParent(player.transform);
        yield return new WaitForSeconds(duration);
        Destroy(newShield);
    }

    /// <summary>
    /// Reuses the existing shield object rather than instantiating a new one, and parenting it
    /// makes it follow the player.
    /// </summary>
    public void skill()
    {
        umbrellaShield.SetActive(true);
        umbrellaShield.transform.SetParent(player.transform);
    }
}
