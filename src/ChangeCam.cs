/*
 * On click, moves the main camera to NewPos in x and y while keeping its z. The camera and its z
 * are fetched again after each scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeCam : MonoBehaviour, IInteractive
{

	public Transform Cam;
	public Transform NewPos;

	float z;

	// Use this for initialization
	void Start()
	{
		SceneManager.sceneLoaded += OnSceneLoaded;
		Cam = Camera.main.transform;
		z = Cam.position.z;
	}

	void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		Cam = Camera.main.transform;
		z = Cam.position.z;
	}

	public void Click()
	{
		Cam.position = new Vector3(NewPos.position.x, NewPos.position.y, z);
	}
}
