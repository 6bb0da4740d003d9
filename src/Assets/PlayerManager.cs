using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerManager : MonoBehaviour
{
    // Settings for player
    private int MAX_JUMPS = 3;
    private float JUMP_HEIGHT = 10f;
    private float START_SPEED = 5f;
    private float BASE_GRAVITY = -9.8f;
    private float GRAVITY_ELASTICITY = 0.4f;
    private float FALL_FAST_SPEED = 30f;
    private float LR_SENSITIVITY = 0.3f;
    private float LR_FRICTION = 0.4f;
    // Settings between the world
    private float FOG_DENSITY = 0.03f;
    private float FOG_ELASTICITY = 0.7f;
    private int CHALLENGE_DIFFICULTY = 700;
    private float RENDER_TIME = 14f; // Time ahead to render
   

    // Some variable needed
    private int render_range; // Range to render
    private float currentTime;
    private float challengeTime;
    private float numJumpsLeft;
    private Vector3 velocity;
    private Vector3 acceleration;
    private Vector3 loadPos; // Position where player is loading
    public Color fogColor; // Set custom color
    public Transform groundBlock; // Current path of pre-made platforms
    private ArrayList platformList;
    public Transform deathBall; // Prefab for a death wall
    private ArrayList deathBallWallList;
    private ArrayList deathBallMineList;

    // Text for the UI
    public Text currentScore;
    public Text displayChallenge;
    // keeps track of challenges
    private ArrayList whichChallenge;
    private ArrayList delayChallenge;
    private ArrayList namedChallenge;

    void Start()
    {
        currentTime = 0f;
        challengeTime = 0f;

        // Distance covered in RENDER_TIME seconds at the start speed: 5 × 14 = 70. Update
        // recomputes it from the current speed, so running faster looks further ahead.
        render_range = Convert.ToInt32(START_SPEED * RENDER_TIME);
        numJumpsLeft = MAX_JUMPS; // Load up the mario jumps
        velocity = new Vector3(0f, 0f, START_SPEED); // Load up start speed
        // Platforms start 2 below the player; this height also sets the fall-death line in Update.
        loadPos = new Vector3(transform.localPosition.x, transform.localPosition.y - 2, transform.localPosition.z);
        acceleration = new Vector3(0f, BASE_GRAVITY, 0.1f); // Constant downward acc

        // Array of platforms
        platformList = new ArrayList();
        Transform clone; // Mew cube transform
        float xPos; // Position variables of cubes
        float yPos;
        float zPos;
        // One platform every 5 units up to render_range ahead: 14 platforms at the start speed.
        while (loadPos.z - transform.localPosition.z < render_range) { // Make inital platform
            clone = Instantiate(groundBlock);
            xPos = loadPos.x;
            yPos = loadPos.y;
            zPos = loadPos.z;
            loadPos += new Vector3(0f, 0f, 5f);
            clone.localPosition = new Vector3(xPos, yPos, zPos);
            platformList.Add(clone);
        }

        // Death Wall Array
        deathBallWallList = new ArrayList();
        deathBallMineList = new ArrayList();

        // Color of Camera
        Camera.main.backgroundColor = fogColor;
        // Load up some fog to the game
        RenderSettings.fog = true;
        RenderSettings.fogMode = FogMode.ExponentialSquared;
        RenderSettings.fogColor = this.fogColor;
        RenderSettings.fogDensity = FOG_DENSITY;

        setUpChallenges(); // Set up the challenges that can be rendered
        updateScoreCard();
        updateChallengeCard();
    }

    void Update()
    {
        // Load up character controller
        CharacterController controller = GetComponent<CharacterController>();

        //Clocks
        currentTime += Time.deltaTime;
        challengeTime += Time.deltaTime;

        // Updates the render_range viewed infront
        render_range =
Convert.ToInt32(velocity.z * RENDER_TIME + acceleration.z *
RENDER_TIME * RENDER_TIME * Time.deltaTime);

        // Player input updates
        getPlayerMovement();

        // Update movement based on velocity
        controller.Move(velocity * Time.deltaTime);
        // Update velocity based on acceleration
        velocity += acceleration * Time.deltaTime;
        // Some acceleration properties:
        // Slowly approach base world gravity (bounce effect for jumping)
        if ((bool)delayChallenge[7]) {
            // HIGH GRAVITY: acceleration.y eases toward 1.3 × -9.8 = -12.74, keeping 40% of the
            // gap after each second, so frame rate does not change the curve.
            acceleration.y = BASE_GRAVITY * 1.3f + Mathf.
Pow(GRAVITY_ELASTICITY, Time.deltaTime) * (acceleration.y - BASE_GRAVITY * 1.3f);
        } else {
            acceleration.y = BASE_GRAVITY + Mathf.Pow(GRAVITY_ELASTICITY, 
Time.deltaTime) * (acceleration.y - BASE_GRAVITY);
        }

        // Reset the number of jumps when player reach the ground
        if (controller.isGrounded) {
            numJumpsLeft = MAX_JUMPS;
            // Clears the fall speed gathered before landing so it does not keep building while
            // standing.
            velocity.y = 0;
        }

        // World rendering:
        // Generate terrain
        generateTerrains();
        // Death cubes
        deathCubeGeneration();
        // Adjust Fog Density
        if ((bool)delayChallenge[3]) { // Decrease border to player until reaches side
            // DEEP FOG raises the target to 0.03 × 2.7 = 0.081, keeping 70% of the gap after each
            // second.
            RenderSettings.fogDensity = FOG_DENSITY * 2.7f + Mathf.
Pow(FOG_ELASTICITY, Time.deltaTime) * (RenderSettings.fogDensity - FOG_DENSITY * 2.7f);
        } else {
            RenderSettings.fogDensity = FOG_DENSITY + Mathf.
Pow(FOG_ELASTICITY, Time.deltaTime) * (RenderSettings.fogDensity - FOG_DENSITY);
        }
        // Existing challenges
        if (challengeTime > RENDER_TIME) {
            challengeTime = 0;
            for (int i = 0; i < whichChallenge.Count; i++) {
                delayChallenge[i] = whichChallenge[i];
                whichChallenge[i] = false;
            }
            // Generate Challenges based on score
            int allowedChallenges = Convert.ToInt32(transform.localPosition.z) / CHALLENGE_DIFFICULTY;
            // One more draw than whole 700-unit steps travelled, e.g. z = 1500 gives 3 draws; a
            // repeated index counts once.
            for (int i = 0; i <= allowedChallenges; i++) {
                int index = UnityEngine.Random.Range(0, whichChallenge.Count);
                whichChallenge[index] = true;
            }
            // Update the challenge card
            updateChallengeCard();
        }

        // Update Score Card
        updateScoreCard();

        // Death:
        // Fallen:
        if (transform.localPosition.y < loadPos.y - 30) {
            // The line follows loadPos.y, which SHIFTING EARTH moves, so it stays 30 below the
            // height of the next platform.
            killPlayer();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Death by Triggers
        if (other.transform.gameObject.name == "FlyingDeathCube(Clone)") {
            killPlayer();
        }
    }

    private void generateTerrains()
    {
        // Generating terrain forward in z
        if (loadPos.z - transform.localPosition.z < render_range) {
            Transform clone = Instantiate(groundBlock);
            float xPos = loadPos.x;
            float yPos = loadPos.y;
            float zPos = loadPos.z;
            // The step is 5 plus up to 99% of the forward speed: at speed 5, from 5 to 9.95.
            // Platforms are 5 deep, so any step past 5 leaves a gap.
            loadPos += new Vector3(0f, 0f, 5f + velocity.z*(UnityEngine.Random.Range(0, 100)/100f));

            // Challenges for platforms
            if ((bool)whichChallenge[1]) { // Shifting Earth
                // Uniform in -5 to 4.95; loadPos moves too, so later platforms carry on from the
                // new height.
                float yTranslation = UnityEngine.Random.Range(-100, 100)/20f;
                yPos = yPos + yTranslation;
                loadPos += new Vector3(0f, yTranslation, 0f);
            }
            if ((bool)whichChallenge[2]) { // Sliding Earth
                float xTranslation = UnityEngine.Random.Range(-100, 100)/20f;
                xPos = xPos + xTranslation;
                loadPos += new Vector3(xTranslation, 0f, 0f);
            }
            if ((bool)whichChallenge[5]) { // Breaking Earth
                float zTranslation = velocity.z*(UnityEngine.Random.Range(0, 100)/50f);
                zPos = zPos + zTranslation;
                loadPos += new Vector3(0f, 0f, zTranslation);
            }

            // Upcoming flags shape the terrain: it is built one cycle's travel ahead, so the
            // player reaches it about when those flags are current.
            clone.localPosition = new Vector3(xPos, yPos, zPos);
            platformList.Add(clone);

            // Challenges within platform generation
            if ((bool)whichChallenge[8]) { // Shrunk Earth
                clone.transform.localScale = new Vector3(3.5f, 1f, 3.5f);
            }
        }

        // Removing terrain - use old situation for removing platforms s.t there must have terrain rendered
        Transform platform = (Transform)platformList[0];
        Vector3 platformPos = platform.transform.localPosition;
        // Checks only the oldest platform, dropping at most one per frame once it is 5 behind the
        // player.
        if (platformPos.z < transform.localPosition.z - 5) {
            platformList.RemoveAt(0);
        }
    }

    // Updates score and high score
    private void updateScoreCard()
    {
        // Load up Global Object Highscore
        int highScore = ((GlobalVariableScript)GameObject.Find("PersistantGameObject").
GetComponent("GlobalVariableScript")).highScore;
        // Update Score Accordingly if needed
        if (Convert.ToInt32(transform.localPosition.z) > highScore) {
            // Score is z rounded to an int. updateHighscore rewrites the leaderboard file on every
            // frame that the record rises.
            highScore = Convert.ToInt32(transform.localPosition.z);
            ((GlobalVariableScript)GameObject.Find("PersistantGameObject").
GetComponent("GlobalVariableScript")).updateHighscore(highScore);
        }
        // Making score card
        string scoreCard = "SCORE: " + Convert.ToInt32(transform.localPosition.z).ToString();
        scoreCard = scoreCard + "\nHIGH SCORE: " + highScore;
        currentScore.text = scoreCard;
    }

    // Updates the current list of upcoming challenges
    private void updateChallengeCard()
    {
        // Current challenges
        string challengeCard = "CURRENT CHALLENGES:";
        for (int i = 0; i < delayChallenge.Count; i++) {
            if ((bool)delayChallenge[i]) {
                challengeCard = challengeCard + "\n  " + namedChallenge[i];
            }
        }

        // Upcoming challenges
        challengeCard = challengeCard + "\n\nUPCOMING CHALLENGES:";
        for (int i = 0; i < whichChallenge.Count; i++) {
            if ((bool)whichChallenge[i]) {
                challengeCard = challengeCard + "\n  " + namedChallenge[i];
            }
        }

        displayChallenge.text = challengeCard;
    }

    // Kills the player
    private void killPlayer()
    {
        // Loading waits for the next frame, so the rest of this Update still runs.
        SceneManager.LoadScene("MenuScene");
    }

    private void setUpChallenges()
    {
        whichChallenge = new ArrayList(); // This array determines which y that current challenge is in
        // Nine flags, indexes 0 to 8, in namedChallenge order; the indexes used across this class
        // depend on that order.
        for (int i = 0; i <= 8; i++) {
            whichChallenge.Add(false);
        }

        delayChallenge = new ArrayList(); // For delayed effects introduced
        for (int i = 0; i <= whichChallenge.Count; i++) {
            delayChallenge.Add(false);
        }

        namedChallenge = new ArrayList(); // Name of challenges
        namedChallenge.Add("DEATH CUBE WALL");
        namedChallenge.Add("SHIFTING EARTH");
        namedChallenge.Add("SLIDING EARTH");
        namedChallenge.Add("DEEP FOG");
        namedChallenge.Add("INFINITE MOMENTUM");
        namedChallenge.Add("SEPARATING EARTH");
        namedChallenge.Add("MINEFIELD");
        namedChallenge.Add("HIGH GRAVITY");
        namedChallenge.Add("SHRUNK EARTH");
    }

    // Responsible for player input for movement
    private void getPlayerMovement()
    {
        // Jump
        if (playerInputJump() && numJumpsLeft > 0) { // Player jump
            numJumpsLeft -= 1;
            // Adds to the vertical speed, so a jump while falling only slows the fall. GetKeyDown
            // gives one jump per press, up to MAX_JUMPS before landing.
            velocity.y = velocity.y + JUMP_HEIGHT;
        }
        // Left Right
        if (playerInputLeft()) { // Player left
            velocity = velocity + new Vector3(-1f * LR_SENSITIVITY, 0f, 0f);
        }
        else if (!(bool)delayChallenge[4]) {
            // INFINITE MOMENTUM skips friction. With neither key held both branches apply it,
            // keeping 0.4² = 16% of sideways speed per second; with one held, 40%.
            velocity.x = velocity.x * Mathf.Pow(LR_FRICTION, Time.deltaTime);
        }
        if (playerInputRight()) { // Player Right
            velocity = velocity + new Vector3(LR_SENSITIVITY, 0f, 0f);
        }
        else if (!(bool)delayChallenge[4]) {
            velocity.x = velocity.x * Mathf.Pow(LR_FRICTION, Time.deltaTime);
        }
        // fall fast
        if (playerInputDown()) { // Player Down
            // Adds FALL_FAST_SPEED per second of holding: 0.5 per frame at 60 frames per second.
            velocity = velocity + new Vector3(0f, -1f*FALL_FAST_SPEED*Time.deltaTime, 0f);
        }
    }

    // Player jump key
    private bool playerInputJump()
    {
        return Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow);
    }

    // Player left key
    private bool playerInputLeft()
    {
        return Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow);
    }

    // Player right key
    private bool playerInputRight()
    {
        return Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow);
    }

    // Player down key
    private bool playerInputDown()
    {
        return Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow);
    }

    // Generate death cubes
    private void deathCubeGeneration()
    {
        // Death Cube Walls
        if ((bool)whichChallenge[0]) {
            // Walls come only in the second half of a cycle, up to 20 in a single frame, at the
            // generation front loadPos.
            while (deathBallWallList.Count < 20 && challengeTime > RENDER_TIME/2) {
                Transform clone = Instantiate(deathBall);
                float xPos = loadPos.x + UnityEngine.Random.Range(-16, 17)/4f;
                float yPos = loadPos.y + UnityEngine.Random.Range(4, 60)/4f;
                float zPos = loadPos.z + UnityEngine.Random.Range(0, 10)/3f;
                clone.localPosition = new Vector3(xPos, yPos, zPos);
                deathBallWallList.Add(clone);
            }
            if (deathBallWallList.Count > 0) { // Kill the death walls past player
                Transform deathwall = (Transform)deathBallWallList[0];
                Vector3 deathwallPos = deathwall.transform.localPosition;
                if (deathwallPos.z < transform.localPosition.z - 5) {
                    deathBallWallList.RemoveAt(0);
                }
            }
        }

        // Death Cube sets
        if ((bool)whichChallenge[6]) {
            // Each listed mine delays the next by 0.7 s into the cycle: with 5 listed, the next
            // waits until 3.5 s.
            if (challengeTime > RENDER_TIME * deathBallMineList.Count/20) {
                Transform clone = Instantiate(deathBall);
                float xPos = loadPos.x + UnityEngine.Random.Range(-10, 11)/4f;
                float yPos = loadPos.y + UnityEngine.Random.Range(2, 10)/2f;
                float zPos = loadPos.z + UnityEngine.Random.Range(0, 14)/5f;
                clone.localPosition = new Vector3(xPos, yPos, zPos);
                deathBallMineList.Add(clone);
            }
            if (deathBallMineList.Count > 0) { // Kill the death walls past player
                Transform deathwall = (Transform)deathBallMineList[0];
                Vector3 deathwallPos = deathwall.transform.localPosition;
                if (deathwallPos.z < transform.localPosition.z - 5) {
                    deathBallMineList.RemoveAt(0);
                }
            }
        }
    }
}
