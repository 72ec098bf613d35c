using UnityEngine;

/// <summary>
/// Lights on "Light_Button" and fades back to plain red. A press is forwarded as
/// "ClickedRedButton".
/// </summary>
public class RedButtonScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
    public GameObject playArea;
    private bool button_lit;
    private float lit_timer;

    private float max_extra_brightness;
    private float max_time_lit;


    public RedButtonScript()
    {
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
            // Red stays at 1 while green and blue fade from 0.95 to 0 over max_time_lit seconds.
            renderer.materials[1].color = new Color(1.0f, extra_brightness, extra_brightness);

        }
	}


    private void Light_Button()
    {
        button_lit = true;
        lit_timer = 0.0f;
        renderer.materials[1].color = new Color(1.0f, max_extra_brightness, max_extra_brightness);
    }

    private void UnLight_Button()
    {
        button_lit = false;
        renderer.materials[1].color = new Color(1.0f, 0.0f, 0.0f);
    }

    private void OnMouseDown()
    {
        playArea.SendMessage("ClickedRedButton");
    }
}
