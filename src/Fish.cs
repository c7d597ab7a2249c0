/*
 * Moves this fish toward a bubble tagged "blue", or toward a "gold" one when no blue is found,
 * turning to face it as it goes. It also drives the Animator's "gulp" flag from the last thing it
 * collided with. The target stays cached in bubble and is searched for again only once it is
 * destroyed or missing.
 */
using System;
using UnityEngine;
using Boo.Lang;
 
[Serializable]
public class Fish : MonoBehaviour
{
    public Animator anim;
    private Transform fish;
    public GameObject bubble;
    public float bubbledist;
    public float speed = 1;
    public Collider thiscollider;
    public bool gulp;
 
    public virtual void  Start ()
    {
        fish = transform;
        anim = ((Animator)(GetComponent(typeof(Animator))));
    }

    public virtual void Update()
    {
        // Unity's bool test treats a destroyed object as false, so a popped bubble starts a new
        // search.
        if (!bubble)
            bubble = GameObject.FindWithTag("blue");
        if (!bubble)
            bubble = GameObject.FindWithTag("gold");
        // Set every frame so the animator mirrors the latest collision result.
        anim.SetBool("gulp", gulp);
        if (bubble)
        {
            bubbledist = Vector3.Distance(bubble.transform.position, fish.position);
            if ((bubbledist > 0))
                Gotoit(bubble.transform);

        }
    }
 
    public virtual void Gotoit(Transform target)
    {
        // step caps both the distance moved and the radians turned this frame; at speed 1 and 0.02
        // s per frame, that is 0.02 units and 0.02 radians.
        var step = (speed * Time.deltaTime);
        var targetDir = (target.position - transform.position);
        transform.position = Vector3.MoveTowards(transform.position, target.position, step);
        var newDir = (Vector3.RotateTowards(transform.forward, targetDir, step, 0));
        Debug.DrawRay(transform.position, newDir, Color.red);
        transform.rotation = Quaternion.LookRotation(newDir, Vector3.up);
    }

    public virtual void OnCollisionEnter(Collision theCollision)
    {
        // Any other collision, such as with scenery, clears gulp.
        if (theCollision.gameObject.tag == "blue")
            gulp = true;
        else if (theCollision.gameObject.tag == "gold")
            gulp = true;
        else
            gulp = false;
    }
 
}
