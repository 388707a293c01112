using UnityEngine;

/// <summary>
/// The "Loading" scene's script: carries on to the level that the pages named.
/// </summary>
public class Loading : MonoBehaviour {
	public static string levelName;

	void Start () {
		Application.LoadLevel(levelName);
	}
}
