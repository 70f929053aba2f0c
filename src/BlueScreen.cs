/*
 * Starts an async scene load through ReDater at start and keeps this object across scene changes.
 * A StartGame call made before progress reaches 0.9 freezes the animation and shows the loading
 * text. Update then activates the scene and resumes the animation once the load is far enough.
 */
using TMPro;
using UnityEngine;

public class BlueScreen : MonoBehaviour
{

	public ReDater DateMenu;
	public Renderer Loading_Text;

	GameObject Cam;

	Animator Anim;

	AsyncOperation asyncLocLoaded;
	// Use this for initialization

	bool startRequested;
	void Start()
	{
		DontDestroyOnLoad(this);
		asyncLocLoaded = DateMenu.LoadSceneAsync();
		Anim = GetComponent<Animator>();
	}

	public void StartGame()
	{
		if (asyncLocLoaded.progress < 0.9f)
		{
			Anim.speed = 0;
			Loading_Text.enabled = true;
		}
		startRequested = true;
	}


	/// <summary>
	/// Turns the cursor back on through RayCast and destroys this object, which was kept across
	/// scene loads at start.
	/// </summary>
	public void AnimEnded()
	{
		Camera.main.GetComponent<RayCast>().SetCursor(true);
		Destroy(this.gameObject);
	}


	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Anim.SetTrigger("skip");
		}
		// A request made early is fulfilled on the first frame progress reaches 0.9. Disabling the
		// component afterwards also ends the Escape skip check.
		if (startRequested && asyncLocLoaded.progress >= 0.9f)
		{
			startRequested = false;
			DateMenu.EnableAsyncScene();
			Anim.speed = 1;
			this.enabled = false;
		}
	}
}
