// Stand-in for the Steam client and its API (a sign-in and achievements service, not rebuilt):
// one local user, achievements kept for the run and printed when they unlock.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    public static bool Initialized { get; private set; }

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Steamworks.SteamUserStats.unlocked.Clear();
        Initialized = true;
    }
}

namespace Steamworks
{
    public struct CSteamID
    {
        public ulong m_SteamID;
        public override string ToString() => m_SteamID.ToString();
    }

    public static class SteamUser
    {
        /// <summary>The stand-in's only user.</summary>
        public static CSteamID GetSteamID() => new CSteamID { m_SteamID = 76561197960265729 };
    }

    public static class SteamUserStats
    {
        internal static readonly HashSet<string> unlocked = new HashSet<string>();

        public static bool SetAchievement(string name)
        {
            if (unlocked.Add(name)) Console.WriteLine("[achievement] " + name);
            return true;
        }

        public static bool StoreStats() => true;
    }
}
