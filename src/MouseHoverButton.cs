/*
 * Gives hover feedback on menu buttons and is driven by UI pointer events. Entering adds 2 points
 * to the label and underlines it, and regular buttons also show the golden arrow; exiting undoes
 * these changes.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class MouseHoverButton : MonoBehaviour
{

    [SerializeField] private TextMeshProUGUI buttonText;
    [SerializeField] private GameObject goldenArrow;

    private void Start()
    {   
        goldenArrow.SetActive(false);
    }

    private void Update()
    {
        
    }
    
    public void MouseOver()
    {
        buttonText.fontSize += 2;
        buttonText.fontStyle = FontStyles.Underline;
        goldenArrow.SetActive(true);
    }

    public void MouseExit()
    {
        buttonText.fontSize -= 2;
        buttonText.fontStyle = FontStyles.Normal;
        goldenArrow.SetActive(false);
    }
    
    public void MouseOverCredits()
    {
        buttonText.fontSize += 2;
        buttonText.fontStyle = FontStyles.Underline;
    }

    public void MouseExitCredits()
    {
        // Resets to a fixed 34.5 instead of subtracting 2, so the credits label always ends at
        // that size.
        buttonText.fontSize = 34.50000f;
        buttonText.fontStyle = FontStyles.Normal;
    }

}
