/*
 * Spawns bubble clones at random offsets from this object, at most once every clonerate seconds,
 * depending on the bluebub and goldbub flags. It also reads the player's PlayerGui progress to
 * decide whether to add an extra gold bubble. Start must run first to cache the transform and to
 * look up the object named "Player".
 */
using System;
using UnityEngine;
using Boo.Lang;
 
[Serializable]
public class BubbleCloner : MonoBehaviour
{
    public GameObject player;
    public PlayerGui playerinfo;
    public GameObject blue;
    public GameObject gold;
    public GameObject red;
    public float clonerate = 1.0F;
    public bool bluebub = false;
    public bool goldbub = false;
 
    private Transform thisTransform;
    private float nextclone;
 
    public virtual void Start()
    {
        thisTransform = transform;
        player = GameObject.Find("Player");
        playerinfo = ((PlayerGui)(player.GetComponent("PlayerGui")));
    }
    
    public virtual void Update()
    {
        // A new offset is drawn every frame, but it is only used on frames when a clone is due,
        // and every clone from that tick shares it.
        var offset = new Vector3(UnityEngine.Random.Range(-10.0F, 10.0F), UnityEngine.Random.Range(2.0F, 4.0F), UnityEngine.Random.Range(5.0F, 10.0F));
        if ((Time.time > nextclone))
        {
            nextclone = (Time.time + clonerate);
            if (bluebub)
                Instantiate(blue, (thisTransform.position + offset), Quaternion.identity);
            if (goldbub)
                Instantiate(gold, (thisTransform.position + offset), Quaternion.identity);
            // Once progress exceeds 1 with gold bubbles on, a second gold bubble spawns at the
            // same point each tick.
            if ((playerinfo.progressval > 1) && goldbub)
                Instantiate(gold, (thisTransform.position + offset), Quaternion.identity);            
        }

    }

}
