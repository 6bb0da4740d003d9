/*
 * Looks up the leaderboard file path on the persistent GlobalVariableScript found on the object
 * named "PersistantGameObject", shows every line of that file in the Text, and wires the return
 * button to reload the menu scene.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LeaderBoardManager : MonoBehaviour
{
    public Button ReturnButton;
    public Text DisplayLeaderboard; // Leaderboard displayed here

    void Start()
    {
        // Global script loading
        String pathToLeaderBoard = ((GlobalVariableScript)GameObject.Find("PersistantGameObject").
GetComponent("GlobalVariableScript")).pathToLeaderBoard;

        //Listener
        ReturnButton.GetComponent<Button>().onClick.AddListener(() => { ReturnToMenu(); });

        // Read in leaderboard content (also there is the text formatting)
        try
        {
            String leaderboard_text = String.Empty;
            using (StreamReader sr = new StreamReader(pathToLeaderBoard))
            {
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    // Each line keeps its stored "score:name" form and file order; a newline is
                    // appended after every line.
                    leaderboard_text += line;
                    leaderboard_text += "\n";
                }
            }
            DisplayLeaderboard.text = leaderboard_text;
        }
        catch (Exception e)
        {
            // A missing or unreadable file is only logged, so the display keeps its previous text.
            print("Bad file reading in Leaderboard: " + e.ToString());
        }
    }

    private void ReturnToMenu()
    {
        SceneManager.LoadScene("MenuScene");
    }

    // Update is called once per frame
    void Update()
    {
    }
}
