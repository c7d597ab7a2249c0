/*
 * At startup, places clones of prefab in a line from this object's position, two units apart along
 * negative z.
 */
using System;
using UnityEngine;
using Boo.Lang;
 
[Serializable]
public class LineCloner : MonoBehaviour
{
    private Transform thisTransform;
    public int clones;
    public Transform prefab;
 
    public virtual void Start()
    {
        thisTransform = transform;
        var i = 0;
        while (i < clones)
        {
            Instantiate(prefab, (thisTransform.position - new Vector3(0, 0, (i * 2))), Quaternion.identity);
            i += 1;
        }
    }
}
