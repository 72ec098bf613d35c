using UnityEngine;

/// <summary>
/// Receives "FinalScore" from SimonCore when the player fails and posts the player's name and final
/// score to the online scoring.
/// </summary>
public class ScoreKeeper : MonoBehaviour {
    public GameObject scoreObject;
    public GameObject nameObject;
    public string scoreURL = "http://scores.example/";

    void FinalScore()
    {
        // The score text still shows the sequence length less one when this arrives.
        WWWForm form = new WWWForm();
        form.AddField("name", nameObject.guiText.text);
        form.AddField("score", scoreObject.guiText.text);
        new WWW(scoreURL, form);
    }
}
