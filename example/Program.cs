// The host's part, what Unity does for the built game: it builds each scene's objects in code,
// runs the frames and reads the player's typed commands (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        string line;
        // Ends when a script has called Application.Quit, which sets Engine.Quit, or when input
        // runs out; the screen after the quitting command is still printed.
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
            Console.WriteLine(Screen());
        }
    }

    public static void Start()
    {
        // Clears the objects, any pending load and the quit flag, so Start can run again in one
        // process.
        Engine.Reset();
        Engine.Scenes["MenuScene"] = BuildMenuScene;
        Engine.Scenes["GameScene"] = BuildGameScene;
        Engine.Scenes["LeaderBoard"] = BuildLeaderBoard;
        // Made before the first load, so that load's frame removes it unless it gets marked kept
        // on load.
        new GameObject("PersistantGameObject").AddComponent<GlobalVariableScript>();
        SceneManager.LoadScene("MenuScene");
        // LoadScene only records the name; this frame builds the menu and starts its scripts.
        Engine.Frame();
    }

    // click NAME, type TEXT, run SECONDS [KEY...]
    public static void Command(string line)
    {
        // Splits at the first space only, so names and typed text may hold spaces; an unknown
        // first word runs no frame.
        var words = line.Split(' ', 2);
        switch (words[0])
        {
            case "click":
                // The frame after the listeners lets a scene load they request happen before the
                // screen is drawn.
                GameObject.Find(words[1]).GetComponent<Button>().onClick.Invoke();
                Engine.Frame();
                break;
            case "type":
                // The prefab's own field is out of the scene, so this finds its clone.
                var field = Engine.All<InputField>().First();
                field.text = words[1];
                field.onEndEdit.Invoke(field.text);
                Engine.Frame();
                break;
            case "run":
                var arguments = words[1].Split(' ');
                var keys = arguments.Skip(1).Select(Enum.Parse<KeyCode>).ToList();
                // Each key is pressed once: GetKeyDown holds on the first frame only, as each
                // frame clears presses, while GetKey holds on all frames.
                keys.ForEach(Engine.Press);
                // At 60 frames a second, 'run 0.05 W' runs 3 frames and 'run 14.1' runs 846.
                for (var frame = 0; frame < Math.Round(float.Parse(arguments[0], CultureInfo.InvariantCulture) * 60); frame++)
                {
                    Engine.Frame();
                }
                keys.ForEach(Engine.Release);
                break;
        }
    }

    public static string Screen()
    {
        var screen = new StringBuilder($"[{Engine.SceneName}]");
        foreach (var component in Engine.All<Component>())
        {
            // Each Text and InputField gets a line, with unset text shown empty, as in
            // 'PlayerInputField(Clone): '; buttons get none.
            var text = component switch { Text label => label.text ?? "", InputField field => field.text ?? "", _ => null };
            if (text != null)
            {
                screen.Append($"\n{component.gameObject.name}: {text}");
            }
        }
        var player = GameObject.Find("Player");
        if (player != null)
        {
            var at = player.transform.localPosition;
            screen.Append(FormattableString.Invariant($"\nPlayer: {at.x:F2} {at.y:F2} {at.z:F2}"));
        }
        return screen.ToString();
    }

    private static void BuildMenuScene()
    {
        new GameObject("Canvas");
        var menu = new GameObject("MenuGameManager").AddComponent<MenuGameManager>();
        menu.StartGameButton = NewButton("StartGameButton");
        menu.LevelModeButton = NewButton("LevelModeButton");
        menu.InstructionsButton = NewButton("InstructionsButton");
        menu.LeaderBoardButton = NewButton("LeaderBoardButton");
        menu.ChangeNameButton = NewButton("ChangeNameButton");
        menu.LeaveGameButton = NewButton("LeaveGameButton");
        menu.PlayerName = NewText("PlayerName");
        menu.playerInputField = NewPrefab("PlayerInputField").AddComponent<InputField>();
    }

    private static void BuildGameScene()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        var player = new GameObject("Player");
        player.AddComponent<CharacterController>();
        var manager = player.AddComponent<PlayerManager>();
        // The platform is 1 high and the controller 2 high, so on a platform clone centred at
        // height h the player stands at h + 1.5, e.g. -0.5 on one at -2.
        manager.groundBlock = NewPrefab("Platform").AddComponent<Collider>().transform;
        manager.groundBlock.localScale = new Vector3(5f, 1f, 5f);
        // Move never lands on a trigger; it calls OnTriggerEnter on the player's scripts once,
        // when a clone first overlaps the player.
        var deathCube = NewPrefab("FlyingDeathCube").AddComponent<Collider>();
        deathCube.isTrigger = true;
        manager.deathBall = deathCube.transform;
        manager.currentScore = NewText("CurrentScore");
        manager.displayChallenge = NewText("DisplayChallenge");
        manager.fogColor = new Color(0.6f, 0.7f, 0.8f);
    }

    private static void BuildLeaderBoard()
    {
        var board = new GameObject("LeaderBoardManager").AddComponent<LeaderBoardManager>();
        board.ReturnButton = NewButton("ReturnButton");
        board.DisplayLeaderboard = NewText("DisplayLeaderboard");
    }

    private static Button NewButton(string name) => new GameObject(name).AddComponent<Button>();

    private static Text NewText(string name) => new GameObject(name).AddComponent<Text>();

    // A prefab is an asset, kept out of the scene: only its clones are in it
    private static GameObject NewPrefab(string name)
    {
        var prefab = new GameObject(name);
        // Out of Engine.Objects, the template escapes Find, All, Screen, the physics and scene
        // clears, while its clones join the scene.
        Engine.Objects.Remove(prefab);
        return prefab;
    }
}
