/// <summary>
/// Sets the time scale back to 1 when the object starts, undoing a pause.
/// </summary>
[System.Serializable]
public class TimeNormalizer : UnityEngine.MonoBehaviour {
	public virtual void Start() {
		UnityEngine.Time.timeScale = 1;
	}
}
