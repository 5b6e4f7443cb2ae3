using UnityEngine;

/// <summary>
/// Counts to maxTime, then disables itself.
/// </summary>
public class GameManager : MonoBehaviour {
	private float currentTime;
	public float maxTime;
	// Use this for initialization
	void Start () {
		currentTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		currentTime += Time.deltaTime;
		if (currentTime >= maxTime) {
			this.enabled = false;

		}
	}


}
