/*
 * Every frame, gives the object's ConstantForce a new random force, each axis between -1 and 1, so
 * the bubble drifts unpredictably.
 */
using System;
using UnityEngine;
using Boo.Lang;
 
[Serializable]
public class FloatingBubble : MonoBehaviour
{

    public virtual void Start()
    {
    }
 
    public virtual void Update()
    {
        constantForce.force = new Vector3(UnityEngine.Random.Range(-1.0F, 1.0F), UnityEngine.Random.Range(-1.0F, 1.0F), UnityEngine.Random.Range(-1.0F, 1.0F));
    }
}
