/*
 * Destroys its own game object once Delay seconds have passed after Start.
 */
using UnityEngine;

public class DelaySelfDestroy : MonoBehaviour {

	public float Delay = 5;

	// Use this for initialization
	void Start () {
		Invoke ("DestroySelf", Delay);
	}

	public void DestroySelf()
	{
		Destroy (this.gameObject);
	}
}
