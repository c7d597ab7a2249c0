/// <summary>
/// Freezes game time while either of two menu objects is active and otherwise restores the time
/// scale read at Start. Escape toggles the first menu.
/// </summary>
[System.Serializable]
public class PauseGame : UnityEngine.MonoBehaviour {
	public UnityEngine.GameObject MenuObject1;
	public UnityEngine.GameObject MenuObject2;
	public float Pausetime = 1;
	public bool gameon = true;
	public virtual void Start() {
		// The starting time scale is captured so that unpausing returns to it instead of to a
		// fixed 1.
		this.Pausetime = UnityEngine.Time.timeScale;
	}
	public virtual void Update() {
		if (UnityEngine.Input.GetKeyDown("escape")) {
			this.OpenCloseMenu();
		}
		// This is checked every frame, so activating either menu from anywhere pauses the game.
		if (!this.MenuObject1.active && !this.MenuObject2.active) {
			UnityEngine.Time.timeScale = this.Pausetime;
			this.gameon = true;
		}
		else {
			UnityEngine.Time.timeScale = 0;
			this.gameon = false;
		}
	}
	public virtual void OpenCloseMenu() {
		if (!this.MenuObject1.active) {
			this.MenuObject1.SetActive(true);
		}
		else {
			this.MenuObject1.active = !this.MenuObject1.active;
		}
	}
}
