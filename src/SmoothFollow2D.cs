/*
 * Each frame, eases this object's x and y toward the target with SmoothDamp and leaves z
 * unchanged; smoothTime sets roughly how long it takes to catch up.
 */
using System;
using UnityEngine;
using Boo.Lang;
 
[Serializable]
public class SmoothFollow2D : MonoBehaviour
{
    public Transform target;
    public float smoothTime = 0.3F;
 
    private Transform thisTransform;
    /// <summary>
    /// Holds SmoothDamp's per-axis velocity between frames; without it, the damping would restart
    /// from rest every frame.
    /// </summary>
    private Vector2 velocity;
 
    public virtual void Start()
    {
        thisTransform = transform;
    }
 
    public virtual void Update()
    {
        var x = Mathf.SmoothDamp(thisTransform.position.x, target.position.x, ref velocity.x, smoothTime);
        var xPosition = thisTransform.position;
        xPosition.x = x;
        thisTransform.position = xPosition;
        var y = Mathf.SmoothDamp(thisTransform.position.y, target.position.y, ref velocity.y, smoothTime);
        var yPosition = thisTransform.position;
        yPosition.y = y;
        thisTransform.position = yPosition;
    }
}
