/*
 * Awake keeps the latest instance in Instance; CloseMe hides its object.
 */
using UnityEngine;

public class WatchVideoPop : MonoBehaviour {
	public static WatchVideoPop Instance;

	void Awake () {
		Instance = this;
	}

	public void CloseMe () {
		gameObject.SetActive(false);
	}
}
