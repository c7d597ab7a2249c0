/// <summary>
/// Counts down from 60 seconds and copies the stored score and coins into fields every frame. When
/// time runs out, it shows govmenu if progressval is below 1 and otherwise loads the scene after
/// the current one. Other scripts read secondsLeft and add to progressval.
/// </summary>
[System.Serializable]
public class PlayerGui : UnityEngine.MonoBehaviour {
	public int level;
	public UnityEngine.GameObject govmenu;
	public int torpedos;
	public int dynamite;
	public int fishfood;
	public bool stage1;
	public bool stage2;
	public bool stage3;
	public bool stage4;
	public bool stage5;
	public int score;
	public int coins;
	public int tempscore;
	public int tempcoin;
	public float progressrate = 0.02f;
	public float progressval;
	public float secondsLeft = 60;
	public int secondsdisp;
	public virtual void Start() {
		UnityEngine.Time.timeScale = 1;
		// This is the index of the next scene, e.g. 3 when scene 2 is loaded, and LoadLevel uses
		// it.
		this.level = (UnityEngine.Application.loadedLevel + 1);
	}
	public virtual void Update() {
		if (this.secondsLeft > 0) {
		}
		else {
			// Once time is up, this branch runs every frame, so LoadLevel is called on each frame
			// until the scene changes.
			if (this.progressval < 1) {
				if (!this.govmenu.active) {
					this.govmenu.SetActive(true);
				}
			}
			else {
				this.LoadLevel();
			}
		}
		this.score = UnityEngine.PlayerPrefs.GetInt("score");
		this.coins = UnityEngine.PlayerPrefs.GetInt("coins");
		// secondsLeft keeps falling below zero, but secondsdisp clamps at 0 and truncates, e.g.
		// 12.7 shows as 12.
		this.secondsLeft -= UnityEngine.Time.deltaTime;
		if (this.secondsLeft > 0) {
			this.secondsdisp = ((int) this.secondsLeft);
		}
		else {
			this.secondsdisp = 0;
		}
	}
	public virtual void LoadLevel() {
		UnityEngine.Application.LoadLevel(this.level);
	}
}
