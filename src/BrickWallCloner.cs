/*
 * Builds a five-by-five wall of brick clones once at startup, one clone at each whole-number x and
 * y position on the z=0 plane.
 */
using System;
using UnityEngine;
using Boo.Lang;
 
[Serializable]
public class BrickWallCloner : MonoBehaviour
{
    public Transform brick;
 
    public virtual void Start()
    {
        var y = 0;
        while (y < 5)
        {
            var x = 0;
            while (x < 5)
            {
                Instantiate(brick, new Vector3(x, y, 0), Quaternion.identity);
                x += 1;
            }
            y += 1;
        }
    }
}
