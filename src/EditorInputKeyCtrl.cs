/*
 * Unity component whose Start and Update bodies are empty, so it does no per-frame work.
 */
using UnityEngine;

public class EditorInputKeyCtrl : MonoBehaviour {

	void Start () {
	
	}
	

	void Update () {
	
	}
}
