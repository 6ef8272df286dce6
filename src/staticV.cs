/*
 * Keeps settings as static fields, so every script reads and writes the same values through the
 * class rather than through any attached instance.
 */
using UnityEngine;

[System.Serializable]
public class staticV : MonoBehaviour
{
    [System.NonSerialized]
    static public int invertx;
    [System.NonSerialized]
    static public int inverty;
    [System.NonSerialized]
    static public int shadows;
    [System.NonSerialized]
    static public int extra;
    [System.NonSerialized]
    static public int mod;
    [System.NonSerialized]
    static public int showName;

    /// <summary>
    /// Unlike the fields above, which start at zero, these begin at non-zero defaults.
    /// </summary>
    [System.NonSerialized]
    static public int skin = 1;
    [System.NonSerialized]
    static public int mane = 1;
    [System.NonSerialized]
    static public string name = "My Horse";
    [System.NonSerialized]
    static public int plAdverts = 1;
}
