using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Acts only through VegitableForTopping; its own methods are empty.
/// </summary>
public class Olives : VegitableForTopping
{

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}
}
