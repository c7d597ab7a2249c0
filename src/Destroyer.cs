/*
 * Destroys whatever collides with this object and spawns pop and sparkle effects at the first
 * contact point. While the player's time remains, it also takes one point from the stored "score"
 * preference and one progress step from the player's PlayerGui.
 */
using System;
using UnityEngine;
using Boo.Lang;
 
[Serializable]
public class Destroyer : MonoBehaviour
{
    public GameObject pop;
    public GameObject sparkle;
    public GameObject player;
    public PlayerGui playerinfo;
    

 
    public virtual void Start()
    {
        player = GameObject.Find("Player");
        playerinfo = ((PlayerGui)(player.GetComponent("PlayerGui")));
    }
 
    public virtual void OnCollisionEnter(Collision collision)
    {
        // Assumes the collision reports at least one contact; its normal orients the effects.
        var firstContact = collision.contacts[0];
        var rotation = Quaternion.FromToRotation(Vector3.up, firstContact.normal);
        var hitPoint = firstContact.point;
        var tempscore = (-1 + (PlayerPrefs.GetInt("score")));
        // When time is up, score and progress stay as they are, but the object is still destroyed.
        if ((playerinfo.secondsLeft > 0))
        {
            PlayerPrefs.SetInt("score", tempscore);
            playerinfo.progressval = (playerinfo.progressval - playerinfo.progressrate);
        }        
        Instantiate(pop, hitPoint, rotation);
        Instantiate(sparkle, hitPoint, rotation);
        Destroy(collision.gameObject);

    }
 
}
