/// <summary>
/// Shows the stored score, and when clicked adds 50 for a blue-tagged object, then destroys the
/// object and loads the next scene by index whatever its tag.
/// </summary>
[System.Serializable]
public class SphereClick : UnityEngine.MonoBehaviour {
	public virtual void OnGUI() {
		UnityEngine.GUILayout.Label(("Score: " + UnityEngine.PlayerPrefs.GetInt("score")));
	}
	public virtual void OnMouseDown() {
		if (this.gameObject.CompareTag("blue")) {
			var newscore = 50 + UnityEngine.PlayerPrefs.GetInt("score");
			UnityEngine.PlayerPrefs.SetInt("score", newscore);
		}
		UnityEngine.Object.Destroy(this.gameObject);
		this.GotoNextLevel();
	}
	public virtual void GotoNextLevel() {
		// The next scene is the current index plus one, e.g. from 0 to 1.
		var nextlevel = (UnityEngine.Application.loadedLevel + 1);
		UnityEngine.Application.LoadLevel(nextlevel);
	}
}
