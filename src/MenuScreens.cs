/*
 * Draws a set of immediate-mode GUI screens and keeps the game object's click permission in step
 * with them. An integer screen id picks which Render_Screen method OnGUI calls. The buttons on
 * each screen change that id and send messages such as New_Game, Pause_Game or Quit_Game to
 * simonObject. FixedUpdate sends CanClick while the id is 6 and CantClick for every other listed
 * id. Sizes scale texture pixels by the screen size over 400, and rows of buttons are laid out
 * left to right from a centered start x. Ask_To_Quit lets another object switch to the quit prompt
 * by message.
 */
using UnityEngine;

public class MenuScreens : MonoBehaviour
{
    // GUI Textures
    public Texture2D GUI_1P;
    public Texture2D GUI_Action;
    public Texture2D GUI_Back;
    public Texture2D GUI_Clear;
    public Texture2D GUI_CLICKAREA;
    public Texture2D GUI_Confirm;
    public Texture2D GUI_Cont;
    public Texture2D GUI_Credits;
    public Texture2D GUI_MenuOpen;
    public Texture2D GUI_Multi;
    public Texture2D GUI_New;
    public Texture2D GUI_No;
    public Texture2D GUI_Paused;
    public Texture2D GUI_Quit;
    public Texture2D GUI_Start;
    public Texture2D GUI_TouchScreen;
    public Texture2D GUI_Yes;

    public Texture2D Credits;


    public GameObject simonObject;
    public GameObject putScore;
    public string stringToEdit;
    public GameObject nameObject;



    /// <summary>
    /// Screen id read by OnGUI and FixedUpdate: 2 main menu, 3 credits, 4 continue/new/clear
    /// choice, 6 playing, 7 paused, 8 quit prompt, 9 clear-save confirmation. It starts on 2.
    /// </summary>
    private int current_screen = 2;



    /// <summary>
    /// Gap in pixels at a 400-pixel-wide reference screen; Start rescales it once to the real
    /// width.
    /// </summary>
    private int button_spacing = 10;



    public MenuScreens()
    {

    }



    void Start()
    {
        // On an 800-pixel-wide screen this gives 10 * (800 / 400) = 20 pixels. It runs only once,
        // so a later resize keeps the old spacing.
        button_spacing = (int)(button_spacing * (Screen.width / 400.0f));
        simonObject.SendMessage("CantClick");
		stringToEdit = "Enter Name";
    }


    void FixedUpdate()
    {
        // The permission is sent again on every physics step, so within one step it matches the
        // current screen whatever another sender set. Only screen 6 allows clicks.
        if (current_screen == 1)
        {
            simonObject.SendMessage("CantClick");
        }
        // Main menu
        else if (current_screen == 2)
        {
            simonObject.SendMessage("CantClick");
        }
        // Credits
        else if (current_screen == 3)
        {
            simonObject.SendMessage("CantClick");
        }
        // choose between continue/new game
        else if (current_screen == 4)
        {
            simonObject.SendMessage("CantClick");
        }
        else if (current_screen == 5)
        {
            simonObject.SendMessage("CantClick");
        }
        // In game
        else if (current_screen == 6)
        {
            simonObject.SendMessage("CanClick");
        }
        // In paused game
        else if (current_screen == 7)
        {
            simonObject.SendMessage("CantClick");
        }
        // Ask to quit
        else if (current_screen == 8)
        {
            simonObject.SendMessage("CantClick");
        }
        else if (current_screen == 9)
        {
            simonObject.SendMessage("CantClick");
        }
    }



    private int Centered_X(int width)
    {
        // Left edge that centers a span of the given width; e.g. a screen 800 wide and a width of
        // 200 give 300. A span wider than the screen gives a negative x.
        return (int)((Screen.width - width) / 2.0f);
    }

    private int Centered_Y(int height)
    {
        return (int)((Screen.height - height) / 2.0f);
    }


    /// <summary>
    /// A 100-pixel-wide texture on a 1200-wide screen draws 300 wide. Height scales by screen
    /// height instead, so the drawn aspect ratio follows the screen's shape.
    /// </summary>
    private int Proportional_Width(Texture2D tex)
    {
        return (int)(tex.width * (Screen.width / 400.0f));
    }

    private int Proportional_Height(Texture2D tex)
    {
        return (int)(tex.height * (Screen.height / 400.0f));
    }



    /// <summary>
    /// GUI.Button returns true only for the GUI event in which the button is clicked, and callers
    /// switch screens on that.
    /// </summary>
    private bool Render_Centered_Button(Texture2D tex)
    {
        int x = Centered_X(Proportional_Width(tex));
        int y = Centered_Y(Proportional_Height(tex));

        return (GUI.Button(new Rect(x, y, Proportional_Width(tex), Proportional_Height(tex)), tex));
    }


    private bool Render_Button(int x, int y, Texture2D tex)
    {
        return (GUI.Button(new Rect(x, y, Proportional_Width(tex), Proportional_Height(tex)), tex));
    }

    private void Render_Box(int x, int y, Texture2D tex)
    {
        GUI.Box(new Rect(x, y, Proportional_Width(tex), Proportional_Height(tex)), tex);
    }


    private void Render_Screen_1()
    {
        if (Render_Centered_Button(GUI_TouchScreen))
        {
            current_screen = 2;
        }
    }


    /// <summary>
    /// Main menu: play and credits buttons side by side, plus a name field, a label and a link
    /// button placed at fixed offsets below the play button.
    /// </summary>
    private void Render_Screen_2()
    {
        int new_width = Proportional_Width(GUI_1P);
        new_width += Proportional_Width(GUI_Credits);
        new_width += button_spacing * 2;

        int center_x = Centered_X(new_width);
		if (Render_Button(center_x, Centered_Y(Proportional_Height(GUI_1P)), GUI_1P))
		{
			// The id becomes 6 before New_Game is sent, so the next FixedUpdate sends CanClick.
			current_screen = 6;
			simonObject.SendMessage("New_Game");
		}
				// These offsets and sizes are raw pixels, not scaled like the textured buttons.
				GUI.Label(new Rect(center_x + 120, Centered_Y(Proportional_Height(GUI_1P)) + 83, 270, 25), "See Online Scoring"); 
        if(GUI.Button(new Rect(center_x + 250, Centered_Y(Proportional_Height(GUI_1P)) + 77, 40, 40), GUI_Cont))
		{
			 Application.OpenURL("http://scores.example/");
		}
			// Keeps at most 25 characters; OnGUI copies the result into nameObject on every call.
			stringToEdit = GUI.TextField(new Rect(center_x, Centered_Y(Proportional_Height(GUI_1P)) + 80, 100, 25), stringToEdit, 25);
        // Moves the start x past the play button and one gap, for the credits button.
        center_x += Proportional_Width(GUI_1P) + button_spacing;
        if (Render_Button(center_x, Centered_Y(Proportional_Height(GUI_Credits)), GUI_Credits))
        {
            current_screen = 3;
        }

    }
	
    /// <summary>
    /// Credits: a Back button at bottom center and a box with the credits texture filling the area
    /// above it.
    /// </summary>
    private void Render_Screen_3()
    {
        int button_width = Proportional_Width(GUI_Back);
        int button_height = Proportional_Height(GUI_Back);
        int button_x = Centered_X(button_width);
        int button_y = Screen.height - button_height - button_spacing;

        // Height 600, button 80 and spacing 20 give button_y 500 and a box from 20 down to 480,
        // leaving one spacing above the button.
        int box_height = button_y - button_spacing * 2;
        int box_width = Screen.width - button_spacing * 2;
        int box_x = Centered_X(box_width);
        int box_y = button_spacing;






        GUI.Box(new Rect(box_x, box_y, box_width, box_height), Credits);
        if (Render_Button(button_x, button_y, GUI_Back))
        {
            current_screen = 2;
        }
    }

    /// <summary>
    /// Continue, New and Clear in one row; Clear only opens the confirmation screen 9, it does not
    /// clear anything itself.
    /// </summary>
    private void Render_Screen_4()
    {
        int new_width = Proportional_Width(GUI_Cont) + Proportional_Width(GUI_New) + Proportional_Width(GUI_Clear);
        new_width += button_spacing * 2;

        int center_x = Centered_X(new_width);
        if (Render_Button(center_x, Centered_Y(Proportional_Height(GUI_Cont)), GUI_Cont))
        {
            current_screen = 6;
            simonObject.SendMessage("Continue_Saved_Game");
        }

        center_x += Proportional_Width(GUI_Cont) + button_spacing;
        if (Render_Button(center_x, Centered_Y(Proportional_Height(GUI_New)), GUI_New))
        {
            current_screen = 6;
            simonObject.SendMessage("New_Game");
        }

        center_x += Proportional_Width(GUI_New) + button_spacing;
        if (Render_Button(center_x, Centered_Y(Proportional_Height(GUI_Clear)), GUI_Clear))
        {
            current_screen = 9;
        }
    }

    /// <summary>
    /// Clear-save confirmation: the Confirm texture sits above a Yes/No row. Both answers return to
    /// screen 4, and only Yes clears the save.
    /// </summary>
    private void Render_Screen_9()
    {
        int new_width = Proportional_Width(GUI_Yes) + Proportional_Width(GUI_No);
        new_width += button_spacing * 1;

        // The height spans box, gap and button row, so the centering below centers the whole
        // group.
        int new_height = Proportional_Height(GUI_Yes) + Proportional_Height(GUI_Confirm);
        new_height += button_spacing * 1;

        int button_x = Centered_X(new_width);
        int button_y = Centered_Y(new_height);

        Render_Box(Centered_X(Proportional_Width(GUI_Confirm)), button_y, GUI_Confirm);
        button_y += Proportional_Height(GUI_Confirm) + button_spacing;
        if (Render_Button(button_x, button_y, GUI_Yes))
        {
            simonObject.SendMessage("Clear_Saved_Game");
            current_screen = 4;
        }

        button_x += Proportional_Width(GUI_Yes) + button_spacing;
        if (Render_Button(button_x, button_y, GUI_No))
        {
            current_screen = 4;
        }
    }



    private void Render_Screen_5()
    {
        int new_width = Proportional_Width(GUI_Yes) + Proportional_Width(GUI_No);
        new_width += button_spacing;

        int center_x = Centered_X(new_width);
        if (Render_Button(center_x, Centered_Y(Proportional_Height(GUI_Yes)), GUI_Yes))
        {
        }

        center_x += Proportional_Width(GUI_Yes) + button_spacing;
        if (Render_Button(center_x, Centered_Y(Proportional_Height(GUI_No)), GUI_No))
        {
        }
    }

    private void Render_Screen_6()
    {
        // While playing, one centered button pauses the game; pressing it again on screen 7
        // resumes.
        if (Render_Centered_Button(GUI_Action))
        {
            current_screen = 7;
            simonObject.SendMessage("Pause_Game");
        }
    }

    private void Render_Screen_7()
    {
        if (Render_Centered_Button(GUI_Paused))
        {
            current_screen = 6;
            simonObject.SendMessage("Resume_Game");
        }
    }

    /// <summary>
    /// Quit prompt. Yes sends Quit_Game and returns to the main menu; No sends Restart_Game and
    /// goes back to play.
    /// </summary>
    private void Render_Screen_8()
    {
        int new_width = Proportional_Width(GUI_Yes) + Proportional_Width(GUI_No);
        new_width += button_spacing * 1;

        int new_height = Proportional_Height(GUI_Yes) + Proportional_Height(GUI_Quit);
        new_height += button_spacing * 1;

        int button_x = Centered_X(new_width);
        int button_y = Centered_Y(new_height);

        Render_Box(Centered_X(Proportional_Width(GUI_Quit)), button_y, GUI_Quit);
        button_y += Proportional_Height(GUI_Quit) + button_spacing;

        if (Render_Button(button_x, button_y, GUI_Yes))
        {
            simonObject.SendMessage("Quit_Game");
            current_screen = 2;
        }

        button_x += Proportional_Width(GUI_Yes) + button_spacing;
        if (Render_Button(button_x, button_y, GUI_No))
        {
            simonObject.SendMessage("Restart_Game");
            current_screen = 6;
        }
    }







    /// <summary>
    /// Called by name through SendMessage, as SimonCore's Player_Failed does.
    /// </summary>
    private void Ask_To_Quit()
    {
        current_screen = 8;
    }







	
	/// <summary>
	/// OnGUI can run several times per frame, once per GUI event, and each call redraws the current
	/// screen.
	/// </summary>
	void OnGUI ()
    {
        // Mirrors the name field into nameObject's GUIText, so it shows the last typed name.
        nameObject.guiText.text = stringToEdit;






    // Attempt to make buttons stretch to fill available space
        if (GUI.skin.customStyles.Length > 0)
        {
            // Only the first custom style is changed; the length check avoids an index error when
            // the skin has none.
            GUI.skin.customStyles[0].stretchWidth = true;
            GUI.skin.customStyles[0].stretchHeight = true;
        }



		
		
        // An id outside 1 to 9 draws nothing.
        if (current_screen == 1)
        {
            Render_Screen_1();
        }
        else if (current_screen == 2)
        {
            Render_Screen_2();
        }
        else if (current_screen == 3)
        {
            Render_Screen_3();
        }
        else if (current_screen == 4)
        {
            Render_Screen_4();
        }
        else if (current_screen == 5)
        {
            Render_Screen_5();
        }
        else if (current_screen == 6)
        {
            Render_Screen_6();
        }
        else if (current_screen == 7)
        {
            Render_Screen_7();
        }
        else if (current_screen == 8)
        {
            Render_Screen_8();
        }
        else if (current_screen == 9)
        {
            Render_Screen_9();
        }
	}
}
