using UnityEngine;

/// <summary>
/// Lights up on the "Light_Button" message and fades back to plain blue over max_time_lit seconds.
/// A mouse press is forwarded to playArea as "ClickedBlueButton".
/// </summary>
public class BlueButtonScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
    public GameObject playArea;
    private Vector3 touchSpots;
    private bool button_lit;
    private float lit_timer;

    private float max_extra_brightness;
    private float max_time_lit;






    public BlueButtonScript()
    {
        // Colour channels run from 0 to 1. At 0.95 the red and green channels almost reach 1, so a
        // lit button looks nearly white before it fades.
        max_extra_brightness = 0.95f;
        max_time_lit = 0.5f;
    }


	// Update is called once per frame
	void Update ()
    {
        if (button_lit)
        {
            lit_timer += Time.deltaTime;
            float time_scale = lit_timer / max_time_lit;

            // If the lit timer has gone off, unlight the button.
            if (time_scale >= 1.0f)
            {
                UnLight_Button();
                return;
            }

            // Called from lit state.  Fade to appropriate color.
            float extra_brightness = max_extra_brightness * (1.0f - time_scale);
            // Blue stays at 1 while red and green fall toward 0. For example, at 0.25 s into a 0.5
            // s light, brightness is 0.95 * 0.5 = 0.475.
            renderer.materials[1].color = new Color(extra_brightness, extra_brightness, 1.0f);

        }
	}


    private void Light_Button()
    {
        button_lit = true;
        lit_timer = 0.0f;
        // Only material slot 1 is tinted. The renderer needs at least two materials.
        renderer.materials[1].color = new Color(max_extra_brightness, max_extra_brightness, 1.0f);
    }

    private void UnLight_Button()
    {
        button_lit = false;
        renderer.materials[1].color = new Color(0.0f, 0.0f, 1.0f);
    }

    private void OnMouseDown()
    {
        playArea.SendMessage("ClickedBlueButton");
    }
}
