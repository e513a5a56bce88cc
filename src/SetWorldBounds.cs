/*
 * Copies this object's SpriteRenderer bounds into Globals.worldBounds in Awake, before any Start
 * runs.
 */
using UnityEngine;

public class SetWorldBounds : MonoBehaviour
{
    void Awake()
    {
        Globals.worldBounds = GetComponent<SpriteRenderer>().bounds;
    }
}
