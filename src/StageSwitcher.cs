/// <summary>
/// This component does nothing, because its Start and Update are both empty.
/// </summary>
[System.Serializable]
public class StageSwitcher : UnityEngine.MonoBehaviour {
	public virtual void Start() {
	}
	public virtual void Update() {
	}
}
