/// <summary>
/// Spawns a missile copy at this object's position and rotation while Fire1 is held, at most once
/// every fireRate seconds.
/// </summary>
[System.Serializable]
public class misslelauncher : UnityEngine.MonoBehaviour {
	public UnityEngine.Rigidbody missile;
	public bool firing;
	public float fireRate = 1;
	private float nextFire;
	public virtual void Update() {
		if (UnityEngine.Input.GetButton("Fire1") && UnityEngine.Time.time > this.nextFire) {
			// nextFire is the earliest time of the next shot, e.g. with fireRate 1, a shot at 4.2
			// s blocks firing until after 5.2 s.
			this.nextFire = UnityEngine.Time.time + this.fireRate;
			UnityEngine.Object.Instantiate(this.missile, this.transform.position, this.transform.rotation);
		}
	}
}
