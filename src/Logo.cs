/*
 * At startup, plays a logo movie full screen on black; any input cancels it.
 */
using System;
using UnityEngine;
using Boo.Lang;
 
[Serializable]
public class Logo : MonoBehaviour
{
 	
	public virtual void Start()
	{
		Handheld.PlayFullScreenMovie("LogoTrree.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
	}

	public virtual void Update()
	{
	}
}
