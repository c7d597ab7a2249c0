/*
 * At startup, lays out a gridX by gridY grid of prefab clones on the horizontal plane, spacing
 * units apart.
 */
using System;
using UnityEngine;
using Boo.Lang;
 
[Serializable]
public class GridCloner : MonoBehaviour
{
    private Transform thisTransform;
    public GameObject prefab;
    public int gridX = 5;
    public int gridY = 5;
    public float spacing = 2.0F;
 
    public virtual void Start()
    {
        thisTransform = transform;
        var y = 0;
        while (y < gridY)
        {
            var x = 0;
            while (x < gridX)
            {
                // The offset is subtracted, so the grid extends toward negative x and z; with x=2,
                // y=1 and spacing 2 the clone sits at position minus (4,0,2).
                var pos = (thisTransform.position - (new Vector3(x, 0, y) * spacing));
                Instantiate(prefab, pos, Quaternion.identity);
                x += 1;
            }
            y += 1;
        }
    }
}
