/*
 * Builds the fastest-lap-time readout from scene objects under the FastestLapTimeDigits hierarchy.
 * Each digit position (minutes, tens of seconds, ones of seconds, tenths) has a holder GUITexture
 * and a list of child GUITextures, one per digit value. Every child is looked up by path, hidden,
 * and then given the matching number texture loaded from Resources. Because children are added in
 * order 0, 1, 2 and so on and receive texture j at position j, a digit value can be used directly
 * as an index into its list.
 */
using UnityEngine;

public partial class LapTimeManagerScript : MonoBehaviour
{
    /// <summary>
    /// Must run while the digit objects are still active, because GameObject.Find only returns
    /// active objects and this method deactivates them. A second call would therefore get null from
    /// Find and throw on GetComponent. The lists are appended to rather than cleared, so they are
    /// expected to start empty.
    /// </summary>
    public virtual void InitializeFastestLapTimeDigits()
    {
        // Assign the numbers to the gameobject-holders
        GUITextureFHolderMinutes = (GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/Minutes").GetComponent(typeof(GUITexture));
        GUITextureFHolderDoublePointFirst = (GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/DoublePointFirst").GetComponent(typeof(GUITexture));
        GUITextureFHolderDoublePointSecond = (GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/DoublePointSecond").GetComponent(typeof(GUITexture));
        GUITextureFHolderOnesOfSeconds = (GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OnesOfSeconds").GetComponent(typeof(GUITexture));
        GUITextureFHolderTensOfSeconds = (GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/TensOfSeconds").GetComponent(typeof(GUITexture));
        // Both colon holders get the same DoublePoint texture. They are set once here and never
        // hidden, so they stay visible whatever digits are shown.
        GUITextureFHolderOneTenthOfSeconds = (GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OneTenthOfSeconds").GetComponent(typeof(GUITexture));        GUITextureFHolderDoublePointFirst.guiTexture.texture = (Texture2D)Resources.Load("Numbers/DoublePoint", typeof(Texture2D));
        GUITextureFHolderDoublePointSecond.guiTexture.texture = (Texture2D)Resources.Load("Numbers/DoublePoint", typeof(Texture2D));

        // Populate the lists with the gameobjects of the numbers

        ListOfFMinutes.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/Minutes/0").GetComponent(typeof(GUITexture)));
        // Minutes get ten entries, 0 through 9, added in ascending order so that ListOfFMinutes[k]
        // is the child named k. Reordering these lines would break the index-equals-digit rule
        // that the texture loop below depends on.
        ListOfFMinutes.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/Minutes/1").GetComponent(typeof(GUITexture)));
        ListOfFMinutes.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/Minutes/2").GetComponent(typeof(GUITexture)));
        ListOfFMinutes.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/Minutes/3").GetComponent(typeof(GUITexture)));
        ListOfFMinutes.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/Minutes/4").GetComponent(typeof(GUITexture)));
        ListOfFMinutes.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/Minutes/5").GetComponent(typeof(GUITexture)));

        ListOfFMinutes.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/Minutes/6").GetComponent(typeof(GUITexture)));
        ListOfFMinutes.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/Minutes/7").GetComponent(typeof(GUITexture)));
        ListOfFMinutes.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/Minutes/8").GetComponent(typeof(GUITexture)));
        // All ten minute digits are hidden only after every one has been found. Hiding earlier
        // would make Find return null for the later paths.
        ListOfFMinutes.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/Minutes/9").GetComponent(typeof(GUITexture)));        ListOfFMinutes[0].gameObject.SetActive(false);
        ListOfFMinutes[1].gameObject.SetActive(false);
        ListOfFMinutes[2].gameObject.SetActive(false);
        ListOfFMinutes[3].gameObject.SetActive(false);
        ListOfFMinutes[4].gameObject.SetActive(false);
        ListOfFMinutes[5].gameObject.SetActive(false);
        ListOfFMinutes[6].gameObject.SetActive(false);
        ListOfFMinutes[7].gameObject.SetActive(false);
        ListOfFMinutes[8].gameObject.SetActive(false);
        ListOfFMinutes[9].gameObject.SetActive(false);

        // Ones of seconds follow the same pattern as minutes: ten children, 0 through 9, added in
        // order and then all hidden.
        ListOfFOnesOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OnesOfSeconds/0").GetComponent(typeof(GUITexture)));
        ListOfFOnesOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OnesOfSeconds/1").GetComponent(typeof(GUITexture)));
        ListOfFOnesOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OnesOfSeconds/2").GetComponent(typeof(GUITexture)));
        ListOfFOnesOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OnesOfSeconds/3").GetComponent(typeof(GUITexture)));
        ListOfFOnesOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OnesOfSeconds/4").GetComponent(typeof(GUITexture)));
        ListOfFOnesOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OnesOfSeconds/5").GetComponent(typeof(GUITexture)));        ListOfFOnesOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OnesOfSeconds/6").GetComponent(typeof(GUITexture)));
        ListOfFOnesOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OnesOfSeconds/7").GetComponent(typeof(GUITexture)));
        ListOfFOnesOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OnesOfSeconds/8").GetComponent(typeof(GUITexture)));
        // Every ones-of-seconds digit starts hidden. Nothing in this file turns one back on.
        ListOfFOnesOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OnesOfSeconds/9").GetComponent(typeof(GUITexture)));        ListOfFOnesOfSeconds[0].gameObject.SetActive(false);
        ListOfFOnesOfSeconds[1].gameObject.SetActive(false);
        ListOfFOnesOfSeconds[2].gameObject.SetActive(false);
        ListOfFOnesOfSeconds[3].gameObject.SetActive(false);
        ListOfFOnesOfSeconds[4].gameObject.SetActive(false);
        ListOfFOnesOfSeconds[5].gameObject.SetActive(false);
        ListOfFOnesOfSeconds[6].gameObject.SetActive(false);
        ListOfFOnesOfSeconds[7].gameObject.SetActive(false);
        ListOfFOnesOfSeconds[8].gameObject.SetActive(false);
        ListOfFOnesOfSeconds[9].gameObject.SetActive(false);

        // Tenths of a second also get ten children, 0 through 9, in ascending order.
        ListOfFOneTenthOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OneTenthOfSeconds/0").GetComponent(typeof(GUITexture)));
        ListOfFOneTenthOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OneTenthOfSeconds/1").GetComponent(typeof(GUITexture)));
        ListOfFOneTenthOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OneTenthOfSeconds/2").GetComponent(typeof(GUITexture)));
        ListOfFOneTenthOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OneTenthOfSeconds/3").GetComponent(typeof(GUITexture)));
        ListOfFOneTenthOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OneTenthOfSeconds/4").GetComponent(typeof(GUITexture)));
        ListOfFOneTenthOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OneTenthOfSeconds/5").GetComponent(typeof(GUITexture)));        ListOfFOneTenthOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OneTenthOfSeconds/6").GetComponent(typeof(GUITexture)));
        ListOfFOneTenthOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OneTenthOfSeconds/7").GetComponent(typeof(GUITexture)));
        ListOfFOneTenthOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OneTenthOfSeconds/8").GetComponent(typeof(GUITexture)));
        // The tenths digits are hidden in the same way, after their lookups are complete.
        ListOfFOneTenthOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/OneTenthOfSeconds/9").GetComponent(typeof(GUITexture)));        ListOfFOneTenthOfSeconds[0].gameObject.SetActive(false);
        ListOfFOneTenthOfSeconds[1].gameObject.SetActive(false);
        ListOfFOneTenthOfSeconds[2].gameObject.SetActive(false);
        ListOfFOneTenthOfSeconds[3].gameObject.SetActive(false);
        ListOfFOneTenthOfSeconds[4].gameObject.SetActive(false);
        ListOfFOneTenthOfSeconds[5].gameObject.SetActive(false);
        ListOfFOneTenthOfSeconds[6].gameObject.SetActive(false);
        ListOfFOneTenthOfSeconds[7].gameObject.SetActive(false);
        ListOfFOneTenthOfSeconds[8].gameObject.SetActive(false);
        ListOfFOneTenthOfSeconds[9].gameObject.SetActive(false);

        // Tens of seconds get only six children, 0 through 5, which covers the tens digit of a
        // seconds value from 0 to 59. Indexing this list with 6 or more would be out of range.
        ListOfFTensOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/TensOfSeconds/0").GetComponent(typeof(GUITexture)));
        ListOfFTensOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/TensOfSeconds/1").GetComponent(typeof(GUITexture)));
        ListOfFTensOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/TensOfSeconds/2").GetComponent(typeof(GUITexture)));
        ListOfFTensOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/TensOfSeconds/3").GetComponent(typeof(GUITexture)));
        ListOfFTensOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/TensOfSeconds/4").GetComponent(typeof(GUITexture)));
        ListOfFTensOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/FastestLapTimeDigits/TensOfSeconds/5").GetComponent(typeof(GUITexture)));        ListOfFTensOfSeconds[0].gameObject.SetActive(false);
        ListOfFTensOfSeconds[1].gameObject.SetActive(false);
        ListOfFTensOfSeconds[2].gameObject.SetActive(false);
        ListOfFTensOfSeconds[3].gameObject.SetActive(false);
        ListOfFTensOfSeconds[4].gameObject.SetActive(false);
        // Loads Resources paths "Numbers/0" through "Numbers/9" in order, so
        // ListOfNumberTextures[i] holds the image for digit i. The number textures are loaded only
        // after all four lists are filled, but they must be loaded before the assignment loops
        // that read them.
        ListOfFTensOfSeconds[5].gameObject.SetActive(false);        for (int i = 0; i < 10; i++)
            ListOfNumberTextures.Add((Texture2D)Resources.Load("Numbers/" + i, typeof(Texture2D)));        int j = 0;
        // The counter j walks alongside the list, so each digit object gets the texture for its
        // own position. For example, the fourth minute entry (the child named 3) gets
        // ListOfNumberTextures[3], loaded from Numbers/3.
        foreach (GUITexture guitextureF in ListOfFMinutes)
        {
            // This sets the texture on the child GUITexture itself, not on the holder. The holder
            // fields only receive textures for the colons.
            guitextureF.guiTexture.texture = ListOfNumberTextures[j];
            j++;
        }        j = 0;
        // j is reset before each loop so every list starts again at texture 0. Without the reset,
        // the second list would start indexing at 10 and go past the ten loaded textures.
        foreach (GUITexture guitextureF in ListOfFOnesOfSeconds)
        {
            guitextureF.guiTexture.texture = ListOfNumberTextures[j];
            j++;
        }        j = 0;
        // Tenths use the same one-to-one mapping: entry k gets digit texture k, for k from 0 to 9.
        foreach (GUITexture guitextureF in ListOfFOneTenthOfSeconds)
        {
            guitextureF.guiTexture.texture = ListOfNumberTextures[j];
            j++;
        }        j = 0;
        // This foreach runs only six times because the tens list has six entries, so only textures
        // 0 through 5 are used here.
        foreach (GUITexture guitextureF in ListOfFTensOfSeconds)
        {
            guitextureF.guiTexture.texture = ListOfNumberTextures[j];
            j++;
        }
    }
}
