using UnityEngine;

public class MusicBehaviour : MonoBehaviour {

	private static MusicBehaviour instance = null;
	public static MusicBehaviour Instance {
		get { return instance; }
	}

	/// <summary>
	/// The first instance survives scene loads; any later copy destroys itself so the music plays
	/// once across scenes.
	/// </summary>
	void Awake() {
		if (instance != null && instance != this) {
			Destroy(this.gameObject);
			return;
		} else {
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {	}
}
