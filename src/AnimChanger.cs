using UnityEngine;

public class AnimChanger : MonoBehaviour, IInteractive
{

	public AnimTeractive a;
	public string newanim;
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Changes which trigger the target fires on its next click; nothing fires now.
	/// </summary>
	public void Click()
	{
		a.AnimName = newanim;
	}
}
