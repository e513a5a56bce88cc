/*
 * Drives the hint button's recharge fill. Start loads the current level's stored timer and
 * recharging flag, using keys that end in "Paint" plus idLevel. While recharging, Update advances
 * the timer and fills the image from 0 to 1. When the timer is full it plays the hint sound,
 * clears GameManager's HintRecharging and resets the stored values.
 */
using UnityEngine;
using UnityEngine.UI;
public class SearchButtonBehaviour : MonoBehaviour
{
    [SerializeField] private Image buttonImage;
    
    private bool recharging;
    private float timer;
    private float rechargeTime;
    private float currentTime;
    private float fraction;
    private int idLevel;
    private string nomeCenario;

    public bool Recharging
    {
        get { return recharging; }
        set { recharging = value; }
    }
    
    public float CurrentTime
    {
        get { return currentTime; }
        set { currentTime = value; }
    }
    
    // Start is called before the first frame update
    void Start()
    {
        // The level index defaults to 0 and makes the per-level key suffix; level 3 becomes
        // "Paint3".
        idLevel = FBPP.GetInt("idLevel", 0);
        nomeCenario = "Paint" + idLevel.ToString();

        rechargeTime = GameManager.instance.RechargeTime;
        
        // Restoring both values lets a recharge continue across scene loads instead of starting
        // over.
        currentTime = FBPP.GetFloat("HintCurrentTime" + nomeCenario, 0.0f);
        recharging = FBPP.GetBool("HintRecharging" + nomeCenario, false);
    }

    // Update is called once per frame
    void Update()
    {
        if (recharging)
        {
            currentTime += Time.deltaTime;
            // With a RechargeTime of 30 and 15 s elapsed, fraction is 0.5 and the button is half
            // filled; Clamp caps the fill at 1.
            fraction = currentTime / rechargeTime;
            buttonImage.fillAmount = Mathf.Clamp(fraction, 0, 1);
            
            if(fraction >= 1)
            {
                AudioManager.instance.Dica.Play();
                recharging = false;
                currentTime = 0.0f;
                GameManager.instance.HintRecharging = false;
                // The stored flags are reset under GameManager.instance.NomeCenario, not the local
                // nomeCenario built in Start.
                FBPP.SetBool("HintRecharging" + GameManager.instance.NomeCenario, false);
                FBPP.SetFloat("HintCurrentTime" + GameManager.instance.NomeCenario, 0.0f);
            }
        }
    }
}
