/*
 * Persists progress in PlayerPrefs: the player level, which monsters are tamed, which are still in
 * the world and which skills are unlocked.
 */
using UnityEngine;

public static class Data
{
    public static string levelKey { get { return "Player Level"; } }

    public static int level
    {
        // A save with no stored level starts at 1.
        get { return PlayerPrefs.GetInt(levelKey, 1); }
        set { PlayerPrefs.SetInt(levelKey, value); }
    }

    public static string TamedKey(int i)
    {
        // Builds a per-id key, so id 3 maps to "Tamed 3".
        return string.Format("Tamed {0}", i);
    }

    public static bool GetTamed(int i)
    {
        return PlayerPrefsX.GetBool(TamedKey(i), false);
    }

    public static void SetTamed(int i, bool value)
    {
        PlayerPrefsX.SetBool(TamedKey(i), value);
    }

    public static string MonsterKey(int i)
    {
        return string.Format("Monster {0}", i);
    }

    public static bool GetMonster(int i)
    {
        // Defaults to true, so each monster counts as present until it is marked otherwise.
        return PlayerPrefsX.GetBool(MonsterKey(i), true);
    }

    public static void SetMonster(int i, bool value)
    {
        PlayerPrefsX.SetBool(MonsterKey(i), value);
    }

    public static bool GetSkill(string key)
    {
        return PlayerPrefsX.GetBool(key, false);
    }

    public static void SetSkill(string key, bool value)
    {
        PlayerPrefsX.SetBool(key, value);
    }
}
