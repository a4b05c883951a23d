/*
 * A shield that absorbs hits: each collider tagged enemies that enters its trigger uses one
 * charge. When the charges run out, it deactivates itself along with the HUD icon and counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class UmbrellaSkill : MonoBehaviour
{
    private int defendCount = 3;
    public GameObject umbrellaSkillIcon;
    public GameObject defendCountObject;
    public Text defendCountText;

    void OnEnable()
    {
        // Each activation restarts with five charges, overriding the field's initial value.
        defendCount = 5;
        umbrellaSkillIcon.SetActive(true);
        defendCountObject.SetActive(true);
    }

    void Update()
    {
        if (defendCount <= 0)
        {
            this.gameObject.SetActive(false);
            umbrellaSkillIcon.SetActive(false);
            defendCountObject.SetActive(false);
        }

        // Runs every frame so the counter text follows the remaining charges.
        defendCountText.text = defendCount.ToString();
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "enemies")
        {
            defendCount--;
        }
    }
}
