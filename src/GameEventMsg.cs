/*
 * Holds one public static string field set to CS_TEST.
 */
using FenreVio;
using UnityEngine;
using LuaInterface;
using Debug = UnityEngine.Debug;


public class GameEventMsg
{
    public static string test = "CS_TEST";
}
