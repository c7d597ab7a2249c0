/*
 * While the left mouse button is held, each physics step casts a ray from the main camera through
 * the cursor. It disables the collider of the first object it hits on the masked layers.
 */
using System;
using UnityEngine;
using Boo.Lang;
 
[Serializable]
public class BubblePopper : MonoBehaviour
{
    private Transform thisTransform;
    public RaycastHit hit;
    public LayerMask layerMask;
 
    public virtual void Start()
    {
    }
 
    public virtual void FixedUpdate()
    {
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Input.GetMouseButton(0))
        {
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity, layerMask))
            {
                if (hit.collider != null)
                    hit.collider.enabled = false;
            }
        }

    }
  
}
