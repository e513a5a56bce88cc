/*
 * Calls GameManager's SteamAchievments on the first click while unpaused, and the got flag ignores
 * every later click.
 */
using UnityEngine;

public class SpecialItemBehaviour : MonoBehaviour
{
    private bool got;
    void OnMouseDown()
    {
        if (!got && !GameManager.instance.Paused)
        {
            got = true;
            GameManager.instance.SteamAchievments();
        }
    }

}
