/*
 * Spawns a copy of the blue prefab near this object at most once per clonerate seconds; Start
 * caches the transform that Update reads each frame.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class RandomCloner : MonoBehaviour
{
	private Transform thisTransform;

	public GameObject blue;
	public GameObject gold;
	public GameObject red;
	public float clonerate = 1f;

	private float nextclone;

	// Use this for initialization
	public virtual void Start()
	{
		thisTransform = this.transform;
	}

	// Update is called once per frame
	public virtual void Update()
	{
		// The offset is up to 10 units either side, 0 to 2 up and 5 to 10 ahead.
		Vector3 offset = new Vector3 (UnityEngine.Random.Range(-10.0f,10.0f), UnityEngine.Random.Range(0.0f,2.0f), 
		                                UnityEngine.Random.Range(5.0f,10.0f));
		if (Time.time > nextclone) 
		{
			// nextclone starts at 0, so the first clone appears on the first frame after time
			// zero.
			nextclone = Time.time + clonerate;
			Object.Instantiate(blue, thisTransform.position + offset, Quaternion.identity);
		}
	}

	public virtual void Main()
	{
	}
}
