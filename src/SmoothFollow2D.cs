using System;
using UnityEngine;
using Boo.Lang;
 
[Serializable]
public class SmoothFollow2D : MonoBehaviour
{
    public Transform target;
    public float smoothTime = 0.3F;
 
    private Transform thisTransform;
    private Vector2 velocity;
 
    public virtual void Start()
    {
        thisTransform = transform;
    }
 
    public virtual void Update()
    {
        // Each axis is damped separately, and z is left unchanged. The velocity field must keep
        // its value between frames, or SmoothDamp cannot ease; target must be assigned.
        var x = Mathf.SmoothDamp(thisTransform.position.x, target.position.x, ref velocity.x, smoothTime);
        var xTransform = thisTransform;
        var xPosition = xTransform.position;
        var newX = x;
        xPosition.x = newX;
        xTransform.position = xPosition;
        var y = Mathf.SmoothDamp(thisTransform.position.y, target.position.y, ref velocity.y, smoothTime);
        var yTransform = thisTransform;
        var yPosition = yTransform.position;
        var newY = y;
        yPosition.y = newY;
        yTransform.position = yPosition;
    }
}
