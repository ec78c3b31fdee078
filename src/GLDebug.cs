/*
 * Sends a string to the Unity console through Debug.Log.
 */
using UnityEngine;

public class GLDebug
{
    public static void Print(string str)
    {
        Debug.Log(str);
    }
}
