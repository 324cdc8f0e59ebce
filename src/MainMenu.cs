using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds no fields, and its Start and Update bodies are empty.
/// </summary>
public class MainMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}
}
