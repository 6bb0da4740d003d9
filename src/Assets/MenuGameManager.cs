using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuGameManager : MonoBehaviour
{
    // Declaring buttons in the menu screen to be used
    public Button StartGameButton; // Normal game
    public Button LevelModeButton; // Level mode button
    public Button InstructionsButton; // Instructions button
    public Button LeaderBoardButton; // Leaderboard button
    public Button ChangeNameButton; // Change name button
    public Button LeaveGameButton; // Exit game
    public Text PlayerName; // Text displaying name
    public InputField playerInputField; // Generated input field for name change

    private bool awaitingPlayerInput;

    // Start is called before the first frame update
    void Start()
    {
        // Listeners
        StartGameButton.GetComponent<Button>().onClick.AddListener(() => { StartGameClicked(); });
        LevelModeButton.GetComponent<Button>().onClick.AddListener(() => { LevelModeClicked(); });
        InstructionsButton.GetComponent<Button>().onClick.AddListener(() => { InstructionsClicked(); });
        LeaderBoardButton.GetComponent<Button>().onClick.AddListener(() => { LeaderBoardClicked(); });
        ChangeNameButton.GetComponent<Button>().onClick.AddListener(() => { ChangeNameClicked(); });
        LeaveGameButton.GetComponent<Button>().onClick.AddListener(() => { LeaveGameClicked(); });
        PlayerName.text = ((GlobalVariableScript)GameObject.Find("PersistantGameObject").
GetComponent("GlobalVariableScript")).playerName;

        awaitingPlayerInput = false;
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void StartGameClicked()
    {
        if (!awaitingPlayerInput) { // Start game scene
            SceneManager.LoadScene("GameScene");
        }
    }

    private void LevelModeClicked()
    {
        if (!awaitingPlayerInput) {
        }
    }

    private void InstructionsClicked()
    {
        if (!awaitingPlayerInput) {
        }
    }

    private void LeaderBoardClicked()
    {
        if (!awaitingPlayerInput) { // Open leaderboard scene
            SceneManager.LoadScene("LeaderBoard");
        }
    }

    private void ChangeNameClicked()
    {
        // Add a input field to the page
        InputField inputField; // Create then add listener, add to scene, store into global object
        inputField = Instantiate(playerInputField);
        // Parent first, so the local position and scale below are measured in Canvas space.
        // (0,0,0) centres the field and 2 doubles its size.
        inputField.transform.SetParent(GameObject.
Find("Canvas").GetComponent<Transform>());
        inputField.transform.localPosition = new Vector3(0f, 0f, 0f);
        inputField.transform.localScale = new Vector3(2f, 2f, 2f);
        // onEndEdit fires when editing ends, on submit or on losing focus, so the typed name is
        // committed either way.
        inputField.onEndEdit.AddListener(
            delegate { whenCloseInput(inputField.text); });
        ((GlobalVariableScript)GameObject.Find("PersistantGameObject").
GetComponent("GlobalVariableScript")).highScore = 0;

        // Only the start, level mode, instructions and leaderboard handlers check this flag.
        // Change name and quit ignore it.
        awaitingPlayerInput = true; // Will disable all other buttons
    }

    // User finished form
    // Will change the global name and replace
    private void whenCloseInput(string name)
    {
        ((GlobalVariableScript)GameObject.Find("PersistantGameObject").
GetComponent("GlobalVariableScript")).changeName(name);
        // Reloading the menu destroys the added field and reruns Start, which shows the new name
        // and clears the flag.
        SceneManager.LoadScene("MenuScene");
    }

    // Leave game
    private void LeaveGameClicked()
    {
        Application.Quit();
    }
}
