/*
 * Counts secondsLeft down by frame time and shows the remaining seconds, or a finished message, as
 * an on-screen label.
 */
using System;
using UnityEngine;
using Boo.Lang;
 
[Serializable]
public class CountdownTimer : MonoBehaviour
{
    public float secondsLeft = 60;
 
    public virtual void OnGUI()
    {
        if ((secondsLeft > 0))
            GUILayout.Label(("Countdown seconds remaining = " + secondsLeft));
        else
            GUILayout.Label("countdown has finished");
    }
 
    public virtual void Update()
    {
        // The value keeps falling below zero; only the label checks it.
        secondsLeft -= Time.deltaTime;
    }
}
