/*
 * Moves the cursor object to the mouse each frame, and a point raycast finds the hovered collider.
 * Hovered Button_Animated objects tagged active are highlighted, and a left click calls Click on
 * every IInteractive there. The class also owns pause and a Tab toggle to the date menu, and each
 * of these saves the camera position and later restores it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RayCast : MonoBehaviour
{
	Camera Cam;
	public bool cursor;
	Transform DateMenu;
	Vector2 cords;
	bool dateOn;

	public GameObject Cursor;
	public GameObject CursorPrefab;
	public GameObject FramePrefab;

	public bool pause;

	Button_Animated lastAnimatedButton;

	private bool oldcurs;
	private Vector3 oldKamPos;

	public Transform MainMenu;

	CursorChanger CursCh;

    public bool ChangeActiveButton;
    bool first_press = false;

    private void Awake()
	{
		GameObject frame = Instantiate(FramePrefab);
		frame.transform.position = transform.position;
		frame.transform.parent = this.transform;

		ChangeActiveButton = true;
		pause = false;
		Cursor = Instantiate(CursorPrefab);
		Cursor.transform.parent = this.transform;

		CursCh = Cursor.GetComponent<CursorChanger>();

		dateOn = false;
		Cam = GetComponent<Camera>();
		Cam.orthographicSize = 4.5f;
		cursor = true;
		DateMenu = GameObject.Find("DateController").transform;

		var intro = GameObject.Find("Intro");
		// The cursor starts off while an Intro or black object exists. BlueScreen.AnimEnded and
		// BlackStarterScreen turn it back on.
		if (intro != null || GameObject.Find("black") != null)
			SetCursor(false);
		if (intro != null)
			intro.transform.position = new Vector3(transform.position.x, transform.position.y, intro.transform.position.z);



	}




	/// <summary>
	/// Entering pause saves the camera position, cursor flag and cursor mode, moves to MainMenu,
	/// and stops time and audio. Leaving restores all three.
	/// </summary>
	public void Pauser()
	{
		if (pause)
		{
			pause = false;
			cursor = oldcurs;
			CursCh.ReturnState();
			transform.position = oldKamPos;
			AudioListener.pause = false;
			Time.timeScale = 1;
		}
		else
		{
			AudioListener.pause = true;
			pause = true;
			oldKamPos = transform.position;
			transform.position = new Vector3(MainMenu.position.x, MainMenu.position.y, transform.position.z);
			oldcurs = cursor;
			CursCh.RememberState();
			cursor = true;
			Time.timeScale = 0;
		}
	}

	public void SetCursor(bool on)
	{
        // The first later frame that hovers a collider only clears this flag and handles no click.
        first_press = true;
		cursor = on;
		// Turning the cursor off hides the sprite through mode 3. Turning it on leaves the mode
		// for LateUpdate to set.
		if (!on) { CursCh.CursorMode(3); }
	}

	public void DateOff()
	{
		dateOn = false;
	}


	void LateUpdate()
	{
		Vector2 locCursor = Cam.ScreenToWorldPoint(Input.mousePosition);
		Cursor.transform.position =locCursor;
		if (cursor)
		{
			// A zero direction makes the raycast a point test under the cursor.
			RaycastHit2D hit = Physics2D.Raycast(locCursor, Vector2.zero);
			// Colliders tagged ignore count as empty space.
			if (hit.collider != null && hit.collider.tag != "ignore")
			{
				CursCh.CursorMode(1);
				// Highlighting switches only when the hovered active button differs from the last
				// one, so Activate does not repeat every frame.
				if (ChangeActiveButton && hit.collider.tag =="active" && lastAnimatedButton != hit.collider.GetComponent<Button_Animated>())
				{
					if(lastAnimatedButton!=null)
						lastAnimatedButton.Deactivate();
					lastAnimatedButton = hit.collider.GetComponent<Button_Animated>();
					lastAnimatedButton.Activate();
				}

                if (first_press)
                    first_press = false;
                else
				if (Input.GetKeyDown(KeyCode.Mouse0))
				{
					foreach (IInteractive item in hit.collider.GetComponents<IInteractive>())
					{
						item.Click();
					}
					// Objects tagged delede are destroyed after their handlers run.
					if (hit.collider.tag == "delede")
					{
						Destroy(hit.collider.gameObject);
					}
				}
			}
			else
			{
				CursCh.CursorMode(0);
				if (ChangeActiveButton && lastAnimatedButton != null)
				{
					lastAnimatedButton.Deactivate();
					lastAnimatedButton = null;
				}
			}
		}
		// Tab stores the camera x,y and jumps to DateMenu. A second press returns to the stored
		// spot.
		if (Input.GetKeyDown(KeyCode.Tab) && cursor && !pause)
		{
			if (dateOn)
			{
				transform.position = new Vector3(cords.x, cords.y, transform.position.z);
				dateOn = false;
			}
			else
			{
				cords.x = transform.position.x;
				cords.y = transform.position.y;
				transform.position = new Vector3(DateMenu.position.x, DateMenu.position.y, transform.position.z);
				dateOn = true;
			}
		}
	}
}
