/*
 * Tracks whether this cat is rescued. A click while it is not rescued and the game is not paused
 * calls GameManager's SteamAchievments.
 */
using UnityEngine;

public class SpecialCatBehaviour : MonoBehaviour
{

    private bool rescued;
    

    public bool Rescued
    {
        get {return rescued;}
        set { rescued = value; }
    }

    void OnMouseDown()
    {
        if (!rescued && !GameManager.instance.Paused)
        {
            GameManager.instance.SteamAchievments();
        }
    }

}
