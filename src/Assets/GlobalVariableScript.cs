using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Global object script, no rendering
public class GlobalVariableScript : MonoBehaviour
{
    public int highScore;
    public string playerName;
    public string pathToLeaderBoard;
    private char[] splitChar;

    void Awake()
    {
        // Set some initial variables
        splitChar = new char[1];
        splitChar[0] = ':';
        highScore = 0;
        playerName = "Default Name";

        // Global
        DontDestroyOnLoad(this);

        // Create leaderboard file if not created yet
        pathToLeaderBoard = "LeaderBoard.txt";
        // Each line is score:name. The path is relative, so the file lives in the working
        // directory.
        if (!File.Exists(pathToLeaderBoard))
        {
            using (StreamWriter sw = new StreamWriter(pathToLeaderBoard))
            {
                sw.WriteLine("0:" + playerName);
            }
        }
        changeName(playerName); // Load the stored high score of the default player
    }

    // Update is called once per frame
    void Update()
    {
    }

    // Changes the player name used
    public void changeName(String newName)
    {
        bool foundName = false;
        int lineNumber = 0;
        using (StreamReader sr = new StreamReader(pathToLeaderBoard))
        {
            String line;
            while ((line = sr.ReadLine()) != null)
            { // Looping through all lines
                lineNumber++;
                // Splitting at the first colon only lets names hold colons; a line without a colon
                // throws.
                string[] scoreAndName = line.Split(splitChar, 2);
                // If a name is on several lines, the last one sets the score.
                if (scoreAndName[1].Equals(newName)) // Player found in DB, will set value instead
                {
                    foundName = true;
                    highScore = Convert.ToInt32(scoreAndName[0]);
                    playerName = newName;
                }
            }
        }

        if (!foundName) // Add new player to DB
        {
            using (StreamWriter sw = new StreamWriter(pathToLeaderBoard, true))
            {
                sw.WriteLine("0:" + newName);
            }
            highScore = 0;
            playerName = newName;
        }
    }

    public void changeHighscore(int newHigh)
    {
        // Only the in-memory value; the file is not written.
        highScore = newHigh;
    }

    public void updateHighscore(int newHigh)
    {
        highScore = newHigh;
        ArrayList fileContent = new ArrayList();
        using (StreamReader sr = new StreamReader(pathToLeaderBoard))
        {
            String line;
            Boolean lineNotAdded = true;
            while ((line = sr.ReadLine()) != null)
            { // Looping through all lines
                string[] scoreAndName = line.Split(splitChar, 2);
                // The player's line goes before the first lower score and their old lines are
                // dropped: 90:A, 40:B, 10:me with 50 gives 90:A, 50:me, 40:B.
                if (Convert.ToInt32(scoreAndName[0]) < newHigh) // Insert current into this database position
                {
                    if (lineNotAdded)
                    {
                        lineNotAdded = false;
                        fileContent.Add(highScore + ":" + playerName);
                    }
                }
                if (!scoreAndName[1].Equals(playerName)) // Add all lines not containing current player
                {
                    fileContent.Add(line);
                }
            }
        }

        using (StreamWriter sw = new StreamWriter(pathToLeaderBoard))
        {
            foreach (string newLine in fileContent)
            {
                sw.WriteLine(newLine);
            }
        }
    }
}
