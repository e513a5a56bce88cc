/*
 * Holds one world bounds value that any code can read or replace.
 */
using UnityEngine;

public static class Globals
{
    public static Bounds worldBounds;
}
