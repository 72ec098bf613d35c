/*
 * Plays the game through the example's Scene one typed command at a time and checks the text it
 * prints: the screen's controls, the score and name, the buttons' colors and the sounds. Do swaps
 * the console for the length of its commands and makes the scene on first use, so a test's first
 * Do also returns the opening screen, and a test can change scoreURL before it. Sounds pulls clip
 * names out of that text, and the round helpers build on both: learn the first step, then press a
 * different button to lose.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The engine's statics (PlayerPrefs, GUI, the console) are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game played through the example's scene with the input a user gives.</summary>
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own scene, while PlayerPrefs
    /// and GUI carry over from earlier tests.
    /// </summary>
    Scene scene;
    // Nothing listens there: a lost game's post is refused, unless a test listens elsewhere.
    string scoreURL = "http://127.0.0.1:1/";

    /// <summary>Runs the commands and returns what the example printed.</summary>
    string Do(params string[] commands)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            scene ??= new Scene(scoreURL);
            foreach (string command in commands)
                scene.Command(command);
        }
        finally
        {
            // Run in finally, so the console comes back even when a command throws and later tests
            // still print.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// From a line such as "sound red pitch 1" it keeps "red", in printing order.
    /// </summary>
    static string[] Sounds(string output) =>
        Regex.Matches(output, @"^sound (\w+)", RegexOptions.Multiline).Select(match => match.Groups[1].Value).ToArray();

    /// <summary>1P, past the intro to the first round: the step that the round plays.</summary>
    string Play_First_Round()
    {
        Do("click 1P", "wait 3");
        // The round plays in the second after the three-second intro, and its first sound is taken
        // as the step.
        return Sounds(Do("wait 1"))[0];
    }

    /// <summary>
    /// The first name not equal to the step, so the press is always wrong: for red it is green, for
    /// any other step it is red.
    /// </summary>
    string Press_Other_Than(string step) =>
        Do("press " + new[] { "red", "green", "blue", "yellow" }.First(button => button != step));

    string Lose_First_Round() => Press_Other_Than(Play_First_Round());

    [Fact]
    public void Main_menu_shows_1P_the_name_field_the_scoring_link_and_credits()
    {
        string shown = Do();
        Assert.Contains("screen: button 1P, label \"See Online Scoring\", button Cont, field \"Enter Name\", button Credits", shown);
        Assert.Contains("score: -1, name: \"Enter Name\"", shown);
    }

    [Fact]
    public void A_typed_name_is_shown_cut_at_25_characters()
    {
        Assert.Contains("name: \"ABCDEFGHIJKLMNOPQRSTUVWXY\"", Do("type ABCDEFGHIJKLMNOPQRSTUVWXYZ0123"));
    }

    [Fact]
    public void The_scoring_link_opens_the_scores_page()
    {
        Assert.Contains("open http://scores.example/", Do("click Cont"));
    }

    [Fact]
    public void Credits_and_Back()
    {
        Assert.Contains("screen: box Credits, button Back", Do("click Credits"));
        Assert.Contains("screen: button 1P", Do("click Back"));
    }

    [Fact]
    public void OneP_plays_the_intro_then_a_round_repeated_leads_to_the_next()
    {
        string intro = Do("click 1P", "wait 3");
        Assert.Contains("screen: button Action", intro);
        Assert.True(Sounds(intro).Length > 15);
        Assert.DoesNotContain("score: 0", intro);

        string first = Do("wait 1");
        string step = Sounds(first)[0];
        Assert.Contains("score: 0", first);

        // The press sounds and, matched, sounds again; the next round plays both steps, the first
        // of them restarted.
        string next = Do("press " + step, "wait 1.5");
        // Only four are compared: the fifth is the new random step, which may or may not equal the
        // first.
        string[] sounds = Sounds(next);
        Assert.Equal(5, sounds.Length);
        Assert.Equal(new[] { step, step, step, step }, sounds.Take(4));
        Assert.Contains("score: 1", next);
    }

    [Fact]
    public void Action_pauses_and_Paused_resumes_with_the_sequence_played_again()
    {
        string step = Play_First_Round();
        Assert.Contains("screen: button Paused", Do("click Action", "wait 1"));

        string resumed = Do("click Paused", "wait 1");
        Assert.Equal(step, Sounds(resumed)[0]);
        Assert.Contains("screen: button Action", resumed);
    }

    [Fact]
    public void A_wrong_press_plays_the_die_sound_lights_all_four_and_asks_to_quit()
    {
        string failed = Lose_First_Round();
        Assert.Equal("die", Sounds(failed).Last());
        // Each button shows its own channels at 1.00 and the others between 0.90 and 0.99.
        Assert.Matches(@"buttons: red \(1.00 0.9\d 0.9\d\), green \(0.9\d 1.00 0.9\d\), blue \(0.9\d 0.9\d 1.00\), yellow \(1.00 1.00 0.9\d\)", failed);
        Assert.Contains("screen: box Quit, button Yes, button No", failed);
    }

    [Fact]
    public void A_round_won_saves_the_level_and_Yes_quits_to_the_main_menu()
    {
        string step = Play_First_Round();
        Do("press " + step);
        Assert.Equal(1, PlayerPrefs.GetInt("Player Level"));

        Do("wait 2");
        Press_Other_Than(step);
        Assert.Contains("screen: button 1P", Do("click Yes"));
    }

    [Fact]
    public void No_restarts_into_play_with_a_new_sequence()
    {
        Lose_First_Round();
        Assert.Contains("screen: button Action", Do("click No"));
        string round = Do("wait 1.5");
        Assert.Contains("score: 0", round);
        Assert.NotEmpty(Sounds(round));
    }

    [Fact]
    public void Continue_Saved_Game_plays_five_steps_and_Clear_Saved_Game_clears_them()
    {
        Do();
        // No command reaches these methods, so they are sent straight to the play area's scripts.
        scene.playArea.SendMessage("Continue_Saved_Game");
        // Five steps show as 4, the score being the sequence length less one.
        Assert.Contains("score: 4", Do("wait 1"));

        scene.playArea.SendMessage("Clear_Saved_Game");
        Assert.Contains("score: -1", Do("wait 0.02"));
    }

    [Fact]
    public void A_game_lost_after_a_round_won_posts_the_typed_name_and_the_score_to_the_scoring()
    {
        // Port 0 lets the system pick a free port, which is released for the HttpListener below;
        // scoreURL is set before the first Do makes the scene with it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        scoreURL = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        using HttpListener listener = new HttpListener();
        listener.Prefixes.Add(scoreURL);
        listener.Start();
        // The request is taken on another thread, since the post blocks the test's thread until it
        // is answered.
        Task<string> posted = Task.Run(() =>
        {
            HttpListenerContext context = listener.GetContext();
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            context.Response.Close();
            return body;
        });

        Do("type Ann Lee");
        string step = Play_First_Round();
        Assert.Contains("score: 1", Do("press " + step, "wait 2"));
        Press_Other_Than(step);
        // Five seconds bound the wait, so a missing post fails the test instead of hanging it.
        Assert.True(posted.Wait(5000));
        // The form is URL-encoded, a space becoming '+', and the score is 1 after one round won.
        Assert.Equal("name=Ann+Lee&score=1", posted.Result);
    }
}
