/*
 * Runs a four-button memory game. It builds a random sequence, plays it back by lighting buttons
 * with sounds, then checks the player's clicks against it. Control runs through FixedUpdate. While
 * the play area is not open, it steps the open or close animation and an intro light cycle. Once
 * the area is open, it moves between timed playback, comparison of clicks, and a delay before the
 * next step is added. The menu and the buttons drive it through SendMessage calls. The sequence
 * length is saved in PlayerPrefs under "Player Level" at each round start and on quit.
 */
using UnityEngine;

public class SimonCore : MonoBehaviour {
    public GameObject redButton;
    public GameObject blueButton;
    public GameObject greenButton;
    public GameObject yellowButton;

    public GameObject scoreKeeper;
	 public GameObject scoreObject;

    public GameObject menuObject;


    /// <summary>
    /// Capacity of sequence_steps; Add_To_Sequence refuses to grow past it.
    /// </summary>
    private const int MAX_SEQUENCE_STEPS = 10000;
    /// <summary>
    /// Button indices 0 to 3 (red, green, blue, yellow per Light_Button); only the first
    /// total_sequence_steps entries count.
    /// </summary>
    int[] sequence_steps;
    int total_sequence_steps;

    /// <summary>
    /// Index of the next input expected during comparison; next_expected_step holds the value
    /// there, or -1 once past the end.
    /// </summary>
    int current_sequence_step;
    int next_expected_step;
    bool playing_sequence;
    bool comparing_sequence;
    int num_buttons;

    /// <summary>
    /// Index of the step being shown during playback.
    /// </summary>
    int current_playback_step;
    float sequence_playback_timer;
    float min_sequence_playback_step_delay;
    float max_sequence_playback_step_delay;
    /// <summary>
    /// Time between playback steps, moved from max toward min by Add_To_Sequence as the sequence
    /// grows.
    /// </summary>
    float current_sequence_playback_step_delay;
    int num_steps_to_max_playback_speed;
    public AudioClip buttonsound0;
    public AudioClip buttonsound1;
    public AudioClip buttonsound2;
    public AudioClip buttonsound3;
    public AudioClip diesound;

    private bool ready_for_next_round;
    private bool game_area_open;
    private bool canClick;

    private float start_next_round_timer;
    private float start_next_round_delay = 1.0f;

    
    /// <summary>
    /// Stops the current sound, then picks the clip and pitch for buttons 0 to 3 only while
    /// canClick is set. Otherwise the clip and pitch already set play again.
    /// </summary>
    void Play_Button_Sound(int button)
    {
        audio.Stop();
        if (button == 0 && canClick)
		{
			audio.clip = buttonsound0;
            audio.pitch = 1.5f;
		}
		else if (button == 1 && canClick)
		{
			audio.clip = buttonsound1;
            audio.pitch = 2.0f;
		}
		else if (button == 2 && canClick)
		{
			audio.clip = buttonsound2;
            audio.pitch = 2.5f;
		}
		else if (button == 3 && canClick)
		{
			audio.clip = buttonsound3;
            audio.pitch = 3.0f;
		}
		audio.Play();
    }
	/// <summary>
	/// Pitch is left as the last button set it.
	/// </summary>
	void Play_Die_Sound()
	{
		audio.clip = diesound;
		audio.Play();
	}
	

    private int saved_level;
    void Awake()
    {
        // PlayerPrefs.GetInt returns 0 when the key is absent.
        saved_level = PlayerPrefs.GetInt("Player Level");
    }
    void Start()
    {
		
	saved_level = PlayerPrefs.GetInt("Player Level");
        min_sequence_playback_step_delay = 0.10f;
        max_sequence_playback_step_delay = 0.50f;
        current_sequence_playback_step_delay = max_sequence_playback_step_delay;
        num_steps_to_max_playback_speed = 20;
        sequence_playback_timer = 0.0f;

        // Start_Sequence_Playback resets this to 0 before any step is read.
        current_playback_step = saved_level;

        num_buttons = 4;
        sequence_steps = new int[MAX_SEQUENCE_STEPS];
        total_sequence_steps = 0;


        current_sequence_step = 0;
        playing_sequence = false;
        comparing_sequence = false;
        next_expected_step = -1;

        ready_for_next_round = false;
		
		
		scoreObject.guiText.text = total_sequence_steps.ToString();

        // Speed 0 plus a rewind holds the open animation on its first frame, so the area stays
        // closed until Open_Play_Area_Fast.
        animation["open"].speed = 0.0f;
        animation.Rewind("open");
        game_area_open = false;
    }


    /// <summary>
    /// Plays the open animation from the start at double speed. game_area_open stays false so
    /// FixedUpdate only runs Update_Intermediate_Stages until the clip ends.
    /// </summary>
    void Open_Play_Area_Fast()
    {
        animation.Stop("open");
        animation.Rewind("open");
        animation["open"].speed = 2.0f;
        animation.Play("open");

        game_area_open = false;
        opening_game_area = true;
        closing_game_area = false;
        playing_intro_cycle = false;
    }

    void Close_Play_Area_Fast()
    {
        animation.Stop("open");
        animation.Rewind("open");
        // Negative speed starting at the clip's end plays the opening backwards, from open to
        // closed.
        animation["open"].speed = -2.0f;
        animation["open"].time = animation["open"].length;
        animation.Play("open");

        game_area_open = false;
        opening_game_area = false;
        closing_game_area = true;
        playing_intro_cycle = false;

        // Stops playback so a later reopening starts the sequence from step 0.
        if (playing_sequence)
            Stop_Sequence_Playback();
    }




    void CanClick()
    {
        canClick = true;
    }

    void CantClick()
    {
        canClick = false;
    }



    /// <summary>
    /// Because game_paused is false, the intro cycle runs after the animation and Start_Fresh_Game
    /// then clears the sequence.
    /// </summary>
    void New_Game()
    {
        Open_Play_Area_Fast();
        LoadTheGame();
        game_paused = false;
    }

    void Quit_Game()
    {
        Close_Play_Area_Fast();
        CantClick();
        // Runs after closing and writes the sequence length as it stands.
        SaveTheGame();
    }

    /// <summary>
    /// Reopens the game logic with no animation, clears the sequence and schedules the first step
    /// after start_next_round_delay. Get_Ready_For_Next_Round saves the now-zero length.
    /// </summary>
    void Restart_Game()
    {
        game_area_open = true;
        Clear_Sequence();
        LoadTheGame();
        Get_Ready_For_Next_Round();
        CanClick();
    }

    /// <summary>
    /// Only a non-empty sequence marks the game paused, so reopening replays the sequence. With an
    /// empty one, reopening runs the intro and a fresh game.
    /// </summary>
    void Pause_Game()
    {
        if (total_sequence_steps > 0)
        {
            game_paused = true;
            Stop_Sequence_Playback();
            playing_sequence = false;
            comparing_sequence = false;
            ready_for_next_round = false;
        }
        else
            game_paused = false;

        Close_Play_Area_Fast();
    }

    void Resume_Game()
    {
        Open_Play_Area_Fast();
        CanClick();
    }

    /// <summary>
    /// Marks paused and appends five random steps to the current sequence. Once the opening
    /// animation ends, playback starts on it directly.
    /// </summary>
    void Continue_Saved_Game()
    {
        game_paused = true;
        Add_To_Sequence();
        Add_To_Sequence();
        Add_To_Sequence();
        Add_To_Sequence();
        Add_To_Sequence();
        Resume_Game();
    }

    void Clear_Saved_Game()
    {
        Clear_Sequence();
        // After the key is deleted, later reads return 0.
        PlayerPrefs.DeleteKey("Player Level");
    }


    void SaveTheGame()
    {
        // Saves the level reached: the sequence length at the moment of the call.
        PlayerPrefs.SetInt("Player Level", total_sequence_steps);
    }

    void LoadTheGame()
    {
        saved_level = PlayerPrefs.GetInt("Player Level");
        current_playback_step = saved_level;
    }












    /// <summary>
    /// Appends a step from Random.Range(0, 4), whose upper bound is exclusive, and eases the delay
    /// linearly from 0.5 to 0.1 s over 20 steps. With 5 steps, t = 0.25 and the delay is 0.1*0.25 +
    /// 0.5*0.75 = 0.4 s; from 20 steps it stays at 0.1. Returns false when full.
    /// </summary>
    bool Add_To_Sequence()
    {
        if (total_sequence_steps >= MAX_SEQUENCE_STEPS)
            return false;

        int random_step = Random.Range(0, num_buttons);
        sequence_steps[total_sequence_steps] = random_step;
        total_sequence_steps++;

        if (total_sequence_steps >= num_steps_to_max_playback_speed)
            current_sequence_playback_step_delay = min_sequence_playback_step_delay;
        else
        {
            float timestep = (float)total_sequence_steps / num_steps_to_max_playback_speed;
            float reverse_timestep = 1.0f - timestep;

            current_sequence_playback_step_delay = min_sequence_playback_step_delay * timestep + max_sequence_playback_step_delay * reverse_timestep;
        }

        return true;
    }

    void Clear_Sequence()
    {
        // The array is left as is; resetting the length makes old entries ignored.
        total_sequence_steps = 0;
        current_sequence_step = 0;
        next_expected_step = -1;
    }





    int Get_Next_Expected_Step()
    {
        // -1 past the end, which no button index 0 to 3 matches.
        if (current_sequence_step >= total_sequence_steps)
            return -1;

        return sequence_steps[current_sequence_step];
    }

    bool Start_Sequence_Comparison()
    {
        if (comparing_sequence)
            return false;

        comparing_sequence = true;
        current_sequence_step = 0;
        next_expected_step = Get_Next_Expected_Step();
        return true;
    }

    bool Stop_Sequence_Comparison()
    {
        if (!comparing_sequence)
            return false;

        comparing_sequence = false;
        current_sequence_step = 0;
        return true;
    }

    /// <summary>
    /// A match advances one step. A mismatch leaves the position unchanged and returns false, which
    /// Click_Simon_Button treats as failure.
    /// </summary>
    bool Compare_Next_Input_Value(int val)
    {
        if (next_expected_step == val)
        {
            current_sequence_step++;
            next_expected_step = Get_Next_Expected_Step();
            return true;
        }

    
        return false;
    }

    bool Sequence_Comparison_Completed()
    {
        return (current_sequence_step == total_sequence_steps);
    }

    int Get_Current_Playback_Value()
    {
        // -1 when not playing; Light_Button ignores values outside 0 to 3.
        if (!playing_sequence)
            return -1;

        return sequence_steps[current_playback_step];
    }

    void Light_Button(int button)
    {
        if (button == 0)
            redButton.SendMessage("Light_Button");
        else if (button == 1)
            greenButton.SendMessage("Light_Button");
        else if (button == 2)
            blueButton.SendMessage("Light_Button");
        else if (button == 3)
            yellowButton.SendMessage("Light_Button");
    }

    bool Light_Button_For_Playback()
    {
        // Keeps the read inside the sequence's length.
        if (current_playback_step >= total_sequence_steps)
            return false;

        int button = Get_Current_Playback_Value();
        Light_Button(button);
        Play_Button_Sound(button);
        return true;
    }

    /// <summary>
    /// Refuses if already playing or empty. Step 0 lights at once, and the timer then advances the
    /// later steps.
    /// </summary>
    bool Start_Sequence_Playback()
    {
        if (playing_sequence)
            return false;

        if (total_sequence_steps == 0)
            return false;

        playing_sequence = true;
        current_playback_step = 0;
        Light_Button_For_Playback();
        Play_Button_Sound(Get_Current_Playback_Value());


        return true;
    }

    bool Stop_Sequence_Playback()
    {
        if (!playing_sequence)
            return false;

        playing_sequence = false;
        current_playback_step = 0;
        return true;
    }

    bool Advance_Sequence_Playback()
    {
        if (!playing_sequence)
            return false;

        // After the last step, playback stops and FixedUpdate starts comparison on the same
        // physics step.
        current_playback_step++;
        if (current_playback_step >= total_sequence_steps)
            Stop_Sequence_Playback();
        else
            Light_Button_For_Playback();

        return true;
    }

    void Update_Sequence_Playback_Timer()
    {
        sequence_playback_timer += Time.deltaTime;
        if (sequence_playback_timer >= current_sequence_playback_step_delay)
        {
            // The timer is zeroed, not reduced by the delay, so leftover time is dropped and each
            // step lasts at least the delay.
            sequence_playback_timer = 0.0f;
            Advance_Sequence_Playback();
        }
    }










    /// <summary>
    /// Phase flags read by Update_Intermediate_Stages; the open and close methods set one of them
    /// and clear the rest.
    /// </summary>
    private bool opening_game_area, closing_game_area, playing_intro_cycle, game_paused;
    int intro_cycle_button;
    float intro_cycle_timer, intro_cycle_delay = 0.08f;
    int intro_cycle_counter;
    /// <summary>
    /// The intro uses 16 single-button ticks cycling the buttons, then all-four flashes until 20
    /// ticks, each tick 0.08 s apart.
    /// </summary>
    int num_intro_cycle_steps = 20, num_intro_cycle_single_steps = 16;
    float intro_cycle_wait_time = 0.1f;

    void Update_Intro_Cycle()
    {
        intro_cycle_timer += Time.deltaTime;
        if (intro_cycle_timer >= intro_cycle_delay)
        {
            intro_cycle_timer = 0.0f;
            // The index advances before lighting, so the first lit button is 1, then 2, 3, 0.
            intro_cycle_button++;
            intro_cycle_counter++;
            if (intro_cycle_button >= num_buttons)
                intro_cycle_button = 0;


            if (intro_cycle_counter < num_intro_cycle_single_steps)
            {
                Light_Button(intro_cycle_button);
                Play_Button_Sound(intro_cycle_button);
            }
            else
            {
                // All four light together; each sound call stops the previous one, so only button
                // 3's sound keeps playing.
                Light_Button(0);
                Play_Button_Sound(0);
                Light_Button(1);
                Play_Button_Sound(1);
                Light_Button(2);
                Play_Button_Sound(2);
                Light_Button(3);
                Play_Button_Sound(3);
            }
        }
    }

    void Start_Intro_Cycle()
    {
        intro_cycle_counter = 0;
        intro_cycle_button = 0;
        intro_cycle_timer = 0.0f;
        playing_intro_cycle = true;
    }

    /// <summary>
    /// Runs only while game_area_open is false. When opening finishes, a paused game reopens and
    /// replays its sequence, and otherwise the intro starts. After the 20th intro tick,
    /// intro_cycle_timer keeps counting from that tick's reset, giving about 0.1 s before a fresh
    /// game starts.
    /// </summary>
    void Update_Intermediate_Stages()
    {
        if (opening_game_area)
        {
            if (!animation.isPlaying)
            {
                opening_game_area = false;
                if (game_paused)
                {
                    game_area_open = true;
                    Start_Sequence_Playback();
                }
                else
                    Start_Intro_Cycle();
            }
        }
        else if (closing_game_area)
        {
            if (!animation.isPlaying)
                closing_game_area = false;
        }
        else if (playing_intro_cycle)
        {
            if (intro_cycle_counter >= num_intro_cycle_steps)
            {
                intro_cycle_timer += Time.deltaTime;
                if (intro_cycle_timer > intro_cycle_wait_time)
                {
                    playing_intro_cycle = false;
                    Start_Fresh_Game();
                    game_area_open = true;
                }
            }
            else
                Update_Intro_Cycle();
        }
    }





    void FixedUpdate()
    {
		
		// Shows length minus one, the rounds completed; an empty sequence shows -1.
		scoreObject.guiText.text = (total_sequence_steps - 1).ToString();
		
        if (!game_area_open)
        {
            Update_Intermediate_Stages();
            return;
        }

        if (playing_sequence)
        {
            Update_Sequence_Playback_Timer();
            // Playback can end inside the timer update, so comparison starts on the same step and
            // clicks count right after the last light.
            if (!playing_sequence)
                Start_Sequence_Comparison();
        }
        else
        {
            if (ready_for_next_round)
            {
                
                // Waits start_next_round_delay (1 s) after a completed round before adding the
                // next step.
                start_next_round_timer += Time.deltaTime;
                if (start_next_round_timer >= start_next_round_delay)
                {
                    Add_To_Sequence();

                    Start_Sequence_Playback();
                    ready_for_next_round = false;
                }
            }
        }
    }   

    void Get_Ready_For_Next_Round()
    {
        ready_for_next_round = true;
        start_next_round_timer = 0.0f;

        // Saves the length reached at every round boundary.
        SaveTheGame();
    }





    void Start_Fresh_Game()
    {
        Stop_Sequence_Playback();
        Clear_Sequence();

        Get_Ready_For_Next_Round();
    }






    /// <summary>
    /// On a wrong click this reports the final score, resets the sequence and blocks clicks. It
    /// then flashes all buttons and asks the menu for the quit prompt. With game_area_open false
    /// and no phase flag set, FixedUpdate then does nothing until a menu message arrives.
    /// </summary>
    void Player_Failed()
	{
		
		scoreKeeper.SendMessage("FinalScore");
		Stop_Sequence_Comparison();
        Clear_Sequence();
		Play_Die_Sound();
		CantClick();
		Light_Button(0);
		Light_Button(1);
		Light_Button(2);
		Light_Button(3);
        game_area_open = false;
			menuObject.SendMessage("Ask_To_Quit");
    }

    void Click_Simon_Button(int input_value)
    {
        if (Compare_Next_Input_Value(input_value))
        {
            Play_Button_Sound(input_value);

            // A correct click lights its button unless it completes the sequence. Completion ends
            // comparison and schedules the next round instead.
            if (Sequence_Comparison_Completed())
            {
                Stop_Sequence_Comparison();

                Get_Ready_For_Next_Round();
            }
            else
                Light_Button(input_value);
        }
        else
            Player_Failed();
    }

    void ClickedRedButton()
    {
        // Clicks during playback neither light nor count. Between rounds they light and sound but
        // are not compared.
        if (!playing_sequence)
        {
			Light_Button(0);
        	Play_Button_Sound(0);
		}
		
		if (comparing_sequence)
            Click_Simon_Button(0);
    }

    void ClickedGreenButton()
    {
        if (!playing_sequence)
        {
			Light_Button(1);
        	Play_Button_Sound(1);
		}
		
		if (comparing_sequence)
            Click_Simon_Button(1);
    }

    void ClickedBlueButton()
    {
        if (!playing_sequence)
        {
			Light_Button(2);
        	Play_Button_Sound(2);
		}
		
		if (comparing_sequence)
            Click_Simon_Button(2);
    }

    void ClickedYellowButton()
    {
		
        if (!playing_sequence)
        {
			Light_Button(3);
        	Play_Button_Sound(3);
		}
		
		if (comparing_sequence)
            Click_Simon_Button(3);
    }



}
