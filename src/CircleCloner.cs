/*
 * At startup, places numberOfObjects prefab clones evenly around a horizontal circle of the given
 * radius, centred on this object.
 */
using System;
using UnityEngine;
using Boo.Lang;
 
[Serializable]
public class CircleCloner : MonoBehaviour
{
    private Transform thisTransform;
    public GameObject prefab;
    public int numberOfObjects = 20;
    public int radius = 5;
 
    public virtual void Start()
    {
        thisTransform = transform;
        var i = 0;
        while (i < numberOfObjects)
        {
            // With 20 objects, clone i sits at i*18 degrees; for i=5 the angle is pi/2, so the
            // clone lands at position minus (0,0,radius).
            var angle = ((i * Mathf.PI) * 2) / numberOfObjects;
            var pos = (thisTransform.position - (new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * radius));
            Instantiate(prefab, pos, Quaternion.identity);
            i += 1;
        }
    }
}
