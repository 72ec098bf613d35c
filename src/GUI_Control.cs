using UnityEngine;

/// <summary>
/// touchObject is assigned but never read here.
/// </summary>
public class GUI_Control : MonoBehaviour {
	public GameObject touchObject;
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate ()
    {
	}
}
