/// <summary>
/// Makes an object drift at random, removes it once it is more than 30 units from the object named
/// "Player", and pops it once its collider has been disabled. A blue-tagged pop adds one to the
/// stored "score" and a gold-tagged one adds one to "coins", but only while PlayerGui's secondsLeft
/// is positive; either one also raises progressval by progressrate. Start must run first to find
/// the player and its PlayerGui.
/// </summary>
[System.Serializable]
public class OnPop : UnityEngine.MonoBehaviour {
	public UnityEngine.GameObject player;
	public PlayerGui playerinfo;
	public UnityEngine.Collider thiscollider;
	public UnityEngine.GameObject pop;
	public UnityEngine.GameObject sparkle;
	public UnityEngine.GameObject popgold;
	/// <summary>
	/// Cached in Start so that Update reads the position each frame through this field instead of
	/// the component property.
	/// </summary>
	private UnityEngine.Transform thisTransform;
	public virtual void Start() {
		this.player = UnityEngine.GameObject.Find("Player");
		this.playerinfo = ((PlayerGui) this.player.GetComponent("PlayerGui"));
		this.thisTransform = this.transform;
	}
	public virtual void Update() {
		// A new random force, with each component in [-1, 1], is set every frame so the object
		// wanders; this needs a ConstantForce component on the object.
		this.constantForce.force = new UnityEngine.Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
		float distToPlayer = UnityEngine.Vector3.Distance(this.player.transform.position, this.thisTransform.position);
		// Destroy is deferred to the end of the frame, so the rest of this Update still runs.
		if (distToPlayer > 30) {
			UnityEngine.Object.Destroy(this.gameObject);
		}
		// A disabled collider is what sets off the pop; this class never disables the collider
		// itself.
		if (!this.thiscollider.enabled) {
			if (this.gameObject.CompareTag("blue")) {
				// With the default progressrate of 0.02, about fifty pops bring progressval from 0
				// up to the value of 1 that PlayerGui checks; the effects still spawn after time
				// runs out.
				if (this.playerinfo.secondsLeft > 0) {
					var newscore = 1 + UnityEngine.PlayerPrefs.GetInt("score");
					this.playerinfo.progressval += this.playerinfo.progressrate;
					UnityEngine.PlayerPrefs.SetInt("score", newscore);
				}
				UnityEngine.Object.Instantiate(this.pop, this.thisTransform.position, UnityEngine.Quaternion.identity);
				UnityEngine.Object.Instantiate(this.sparkle, this.thisTransform.position, UnityEngine.Quaternion.identity);
				UnityEngine.Object.Destroy(this.gameObject);
			}
			// A gold pop counts toward coins instead of score and spawns popgold instead of pop.
			if (this.gameObject.CompareTag("gold")) {
				if (this.playerinfo.secondsLeft > 0) {
					var newcoin = 1 + UnityEngine.PlayerPrefs.GetInt("coins");
					this.playerinfo.progressval += this.playerinfo.progressrate;
					UnityEngine.PlayerPrefs.SetInt("coins", newcoin);
				}
				UnityEngine.Object.Instantiate(this.popgold, this.thisTransform.position, UnityEngine.Quaternion.identity);
				UnityEngine.Object.Instantiate(this.sparkle, this.thisTransform.position, UnityEngine.Quaternion.identity);
				UnityEngine.Object.Destroy(this.gameObject);
			}
		}
	}
}
