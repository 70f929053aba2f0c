/*
 * Keeps the main menu across scenes and, after each scene load, hands it to the new camera's
 * RayCast. Cancel input or a click then toggles pause through RayCast.Pauser.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EscMenu : MonoBehaviour, IInteractive
{

	private bool pause;
	private bool oldcurs;
	private Vector3 oldKamPos;

	public Transform MainMenu;
	RayCast R;


	void Start()
	{
		DontDestroyOnLoad(MainMenu.gameObject);
		SceneManager.sceneLoaded += OnSceneLoadedEsc;
		// Update stays off until a scene load sets R.
		enabled = false;
	}

	void OnSceneLoadedEsc(Scene scene, LoadSceneMode mode)
	{
		R = Camera.main.GetComponent<RayCast>();
		R.MainMenu = MainMenu;
		enabled = true;
	}

	void Update()
	{
		if (Input.GetButtonDown("Cancel"))
		{
			Click();
		}
	}

	public void Click()
	{
		R.Pauser();
	}
}
