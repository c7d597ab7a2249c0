/*
 * Pops blue and gold bubbles that hit this object, spawning pop and sparkle effects at the first
 * contact and destroying the bubble. While the player's time remains, a blue bubble adds one point
 * to the stored "score" preference and a gold one adds two. Either colour raises PlayerGui
 * progress by one step. Colliders with other tags are left alone.
 */
using System;
using UnityEngine;
using Boo.Lang;
 
[Serializable]
public class Helper : MonoBehaviour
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
        // Assumes at least one contact point; its normal tilts the effects.
        var firstContact = collision.contacts[0];
        var rotation = Quaternion.FromToRotation(Vector3.up, firstContact.normal);
        var hitPoint = firstContact.point;
        var tempscore = 0;
        if (collision.gameObject.tag == "blue")
        {
            tempscore = (1 + (PlayerPrefs.GetInt("score")));
            if ((playerinfo.secondsLeft > 0))
            {
                 PlayerPrefs.SetInt("score", tempscore);
                 playerinfo.progressval = (playerinfo.progressval + playerinfo.progressrate);
            }
            Instantiate(pop, hitPoint, rotation);
            Instantiate(sparkle, hitPoint, rotation);
            Destroy(collision.gameObject);                       
        }
        if (collision.gameObject.tag == "gold")
        {
            // Gold is worth two points but gives the same progress step as blue.
            tempscore = (2 + (PlayerPrefs.GetInt("score")));
            if ((playerinfo.secondsLeft > 0))
            {
                PlayerPrefs.SetInt("score", tempscore);
                playerinfo.progressval = (playerinfo.progressval + playerinfo.progressrate);
            }
            Instantiate(pop, hitPoint, rotation);
            Instantiate(sparkle, hitPoint, rotation);
            Destroy(collision.gameObject);
        }
    }
}
