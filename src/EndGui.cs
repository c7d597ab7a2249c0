/*
 * Runs its own countdown, copies the stored "score" preference into score each frame, and keeps a
 * whole-second display value that stops at zero. When time runs out with progress still below 1,
 * it activates the govmenu object.
 */
using System;
using UnityEngine;
using Boo.Lang;
 
[Serializable]
public class EndGui : MonoBehaviour
{
    public GameObject govmenu;
    public int score;
    public int tempscore;
    public float progressrate = 0.02F;
    public float progressval;
    public float secondsLeft = 60;
    public int secondsdisp;

    public virtual void Start()
    {
    }
 
    public virtual void Update()
    {
        // This check sees last frame's secondsLeft, because the decrement comes later in the
        // method.
        if ((secondsLeft <= 0))
        {
            if ((progressval < 1))
            {
                if (!govmenu.active)
                    govmenu.SetActive(true);
            }
        }
        score = PlayerPrefs.GetInt("score");
        secondsLeft -= Time.deltaTime;
        if ((secondsLeft > 0))
        {
            // The cast truncates, so 59.7 seconds shows as 59.
            secondsdisp = ((int)(secondsLeft));
        } else {
            secondsdisp = 0;
        }
    }

}
