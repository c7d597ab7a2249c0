/// <summary>
/// Steers a projectile toward the nearest blue- or gold-tagged object and scores its hits. Update
/// sets canlaunch by whether any such target exists and starts an Explode timer. FixedUpdate starts
/// GuidanceSystem, which after fuseDelay turns the projectile and moves it toward the closest
/// target, or blows it up if no targets remain. Hitting terrain or a torpedo also blows it up,
/// while hitting a blue or gold object adds 1 or 2 to the stored score and raises PlayerGui
/// progress while time remains. Blowing up stops the smoke, detaches it, spawns the explosion and
/// destroys missileMod.
/// </summary>
[System.Serializable]
public class homing : UnityEngine.MonoBehaviour {
	public float fuseDelay;
	public float explodetime;
	public int missileForce;
	public float turn;
	public UnityEngine.ParticleSystem smokePrefab;
	public UnityEngine.Transform missileMod;
	public bool canlaunch;
	public UnityEngine.Transform smoke;
	public UnityEngine.GameObject explosion;
	public UnityEngine.GameObject pop;
	public UnityEngine.GameObject sparkle;
	public UnityEngine.GameObject player;
	public PlayerGui playerinfo;
	public virtual void Start() {
		this.player = UnityEngine.GameObject.Find("Player");
		this.playerinfo = ((PlayerGui) this.player.GetComponent("PlayerGui"));
	}
	public virtual void Update() {
		if (UnityEngine.GameObject.FindGameObjectWithTag("blue")) {
			this.canlaunch = true;
		}
		else {
			if (UnityEngine.GameObject.FindGameObjectWithTag("gold")) {
				this.canlaunch = true;
			}
			else {
				this.canlaunch = false;
			}
		}
		// A new Explode coroutine starts every frame, each waiting explodetime, so the first to
		// finish blows up the missile explodetime after the first frame.
		this.StartCoroutine(this.Explode());
	}
	public virtual void FixedUpdate() {
		if (this.canlaunch) {
			// Each physics step starts its own coroutine, so once fuseDelay has passed, about one
			// guidance pass runs per step.
			this.StartCoroutine(this.GuidanceSystem());
		}
	}
	public virtual System.Collections.IEnumerator GuidanceSystem() {
		yield return new UnityEngine.WaitForSeconds(this.fuseDelay);
		// Making the body kinematic keeps physics forces from acting against the manual rotation
		// and movement below.
		this.rigidbody.isKinematic = true;
		var targets = (UnityEngine.GameObject[]) Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(UnityEngine.GameObject), UnityEngine.GameObject.FindGameObjectsWithTag("blue"), UnityEngine.GameObject.FindGameObjectsWithTag("gold"));
		var closestDist = UnityEngine.Mathf.Infinity;
		UnityEngine.GameObject closest = null;
		if (this.canlaunch) {
			for (int x = 0; x < targets.Length; x++) {
				// Squared distances give the same order as real distances without a square root,
				// e.g. targets 3 and 4 away compare as 9 and 16.
				var dist = (this.transform.position - targets[x].transform.position).sqrMagnitude;
				if (dist < closestDist) {
					closestDist = dist;
					closest = targets[x];
				}
			}
			// The Slerp fraction is turn*deltaTime, e.g. turn 5 at 0.02 s covers 10% of the
			// remaining angle; the move then follows the new forward at missileForce units per
			// second.
			this.transform.rotation = UnityEngine.Quaternion.Slerp(this.transform.rotation, UnityEngine.Quaternion.LookRotation((closest.transform.position - this.transform.position)), (this.turn * UnityEngine.Time.deltaTime));
			this.transform.position = this.transform.position + (this.transform.forward * this.missileForce * UnityEngine.Time.deltaTime);
		}
		else {
			// With no targets left, the missile blows up the same way Explode and the collisions
			// do.
			this.smokePrefab.emissionRate = 0;
			// Unparenting the smoke before missileMod is destroyed keeps the trail from being
			// destroyed along with it.
			this.smoke.parent = null;
			UnityEngine.Object.Instantiate(this.explosion, this.transform.position, this.transform.rotation);
			UnityEngine.Object.Destroy(this.missileMod.gameObject);
		}
	}
	public virtual System.Collections.IEnumerator Explode() {
		yield return new UnityEngine.WaitForSeconds(this.explodetime);
		this.smokePrefab.emissionRate = 0;
		this.smoke.parent = null;
		UnityEngine.Object.Instantiate(this.explosion, this.transform.position, this.transform.rotation);
		UnityEngine.Object.Destroy(this.missileMod.gameObject);
	}
	public virtual void OnCollisionEnter(UnityEngine.Collision theCollision) {
		if ((theCollision.gameObject.tag == "terrain")) {
			this.smokePrefab.emissionRate = 0;
			this.smoke.parent = null;
			UnityEngine.Object.Instantiate(this.explosion, this.transform.position, this.transform.rotation);
			UnityEngine.Object.Destroy(this.missileMod.gameObject);
		}
		// Effects are placed at the first contact point and rotated so that their up axis matches
		// the surface normal.
		var contact = theCollision.contacts[0];
		var rot = UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, contact.normal);
		var pos = contact.point;
		if ((theCollision.gameObject.tag == "blue")) {
			// Score is written only while secondsLeft is positive, but the effects and the
			// destruction of the target happen either way.
			var newscore = (1 + UnityEngine.PlayerPrefs.GetInt("score"));
			if (this.playerinfo.secondsLeft > 0) {
				UnityEngine.PlayerPrefs.SetInt("score", newscore);
				this.playerinfo.progressval += this.playerinfo.progressrate;
			}
			UnityEngine.Object.Instantiate(this.pop, pos, rot);
			UnityEngine.Object.Instantiate(this.sparkle, pos, rot);
			UnityEngine.Object.Destroy(theCollision.gameObject);
		}
		if ((theCollision.gameObject.tag == "gold")) {
			// A gold hit adds 2 to score, unlike OnPop, which counts gold toward coins.
			var newscore = (2 + UnityEngine.PlayerPrefs.GetInt("score"));
			if (this.playerinfo.secondsLeft > 0) {
				UnityEngine.PlayerPrefs.SetInt("score", newscore);
				this.playerinfo.progressval += this.playerinfo.progressrate;
			}
			UnityEngine.Object.Instantiate(this.pop, pos, rot);
			UnityEngine.Object.Instantiate(this.sparkle, pos, rot);
			UnityEngine.Object.Destroy(theCollision.gameObject);
		}
		if (theCollision.gameObject.tag == "torpedo") {
			UnityEngine.Debug.Log("Missles collided Eachother");
			this.smokePrefab.emissionRate = 0;
			this.smoke.parent = null;
			UnityEngine.Object.Instantiate(this.explosion, this.transform.position, this.transform.rotation);
			UnityEngine.Object.Destroy(this.missileMod.gameObject);
		}
	}
}
