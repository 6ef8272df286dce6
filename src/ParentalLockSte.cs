/*
 * Holds fields only, with no methods: screen scales against a 480 by 320 layout, a GUI skin, sums,
 * an answer and two strings.
 */
using UnityEngine;

[System.Serializable]
public class ParentalLockSte : MonoBehaviour
{
   float widthScale = Screen.width / 480f;
   float heightScale = Screen.height / 320f;
   public GUISkin customSkin;
   int sum1;
   int sum2;
   int answer;
   int trueorfalse;
   bool closing = false;
   public string reply = string.Empty;
   public string unlock = string.Empty;

}
