/*
 * Sizes the main orthographic camera so the rectangle spanned from this transform to the two dot
 * transforms fits the screen. It recomputes at start and after every scene load, using the new
 * main camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraSizer : MonoBehaviour
{
	public Transform w_dot;
	public Transform h_dot;

	Camera Cam;
	float rectangle_w;
	float rectangle_h;

	// Use this for initialization
	void Start()
	{
		rectangle_w = w_dot.position.x - transform.position.x;
		rectangle_h = h_dot.position.y - transform.position.y;
		Cam = Camera.main;

		SceneManager.sceneLoaded += OnSceneLoadedCamSizer;

		ReSizeCamera();
	}


	public void ReSizeCamera()
	{
		float scale_h = Screen.height / rectangle_h;
		float scale_w = Screen.width / rectangle_w;

		// With rectangle 8 by 4.5 on a 1000x1000 screen, scale_w 125 is below scale_h 222, so the
		// size becomes 1000/125 = 8.
		if (scale_w < scale_h)
		{

			Cam.orthographicSize = Screen.height / scale_w;
		}
		else
		{
			Cam.orthographicSize = rectangle_h;
		}
	}

	void OnSceneLoadedCamSizer(Scene scene, LoadSceneMode mode)
	{
		Cam = Camera.main;
		ReSizeCamera();
	}
}
