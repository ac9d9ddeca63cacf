/*
 * Drives the runner character that rides along a Line. Awake builds the sprite, the trailing
 * shadows, the energy bar, the score text and the music, and Start places the runner on the line
 * and fills its energy. While alive, each LateUpdate follows the line's current point, steps the
 * run animation at a rate scaled by line speed, drains energy, decays the combo, and redraws the
 * bar, score and shadows. Other code calls ScoreEnergy and HitPain to change energy, and Collide
 * to test overlap. Die runs once, when energy drops below zero or K is pressed; it halts the line,
 * items, background and input, then the runner hops and falls, and the score is saved before scene
 * 4 loads.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Seconds without a pickup before combo falls back to 0; comboMax caps the multiplier that
    /// ScoreEnergy applies.
    /// </summary>
    private float comboMaxTimer = 5;
    private int comboMax = 10;

    //player oobj
    public GameObject player;
    private SpriteRenderer playerRend;
    private Transform playerTxf;
    //player values
    public float x { get; internal set; }
    public float y { get; internal set; }
    public float width { get; internal set; }
    public float height { get; internal set; }
    //what player is
    private Texture2D spriteSheet;
    private Texture2D dyingSheet;
    public List<Sprite> spriteFrames;
    public List<Sprite> dyingFrames;
    //old player things
    public List<GameObject> pastPlayers;

    /// <summary>
    /// Points from pickups only; GetScore adds ten times the line's own score to give the displayed
    /// and saved total.
    /// </summary>
    public double score { get; internal set; }
    private int combo;
    /// <summary>
    /// Seconds since the last ScoreEnergy call, counted only while combo is above 0.
    /// </summary>
    public float comboTimer { get; set; }
    //energy
    private GameObject energyBar;
    private Sprite energyBarS;
    private SpriteRenderer energyBarR;
    private GameObject energyBarFrame;
    private Sprite energyBarFrameS;
    private SpriteRenderer energyBarFrameR;
    public float energy { get; set; }
    /// <summary>
    /// Energy of a full bar and the cap used by ScoreEnergy; Start may set energy above it, and the
    /// bar then simply draws full.
    /// </summary>
    private float maxEnergy = 150;
    //animating
    public float secPerFrame;
    private float frameAcc;
    private int frameNo;
    //playing music
    private AudioClip song;
    private AudioClip deathSound;
    private AudioSource radio;

    //Score display
    private GameObject scoreDisplay;
    public TextMesh scoreMesh;

    /// <summary>
    /// Set only by Die and never cleared; it switches LateUpdate from the running branch to the
    /// death sequence and keeps Die from running twice.
    /// </summary>
    private bool dying;
    /// <summary>
    /// Seconds since Die; the runner holds still for the first second before the hop and fall
    /// start.
    /// </summary>
    private float deathAccumulator;
    private bool deathFalling;
    private float ySpeed;

    //the line
    private Line line;

    //highscore
    private GameObject nameInput;
    private InputField nameInputField;

    private void Awake()
    {
        dying = false;
        spriteFrames = new List<Sprite>();
        dyingFrames = new List<Sprite>();
        player = new GameObject("The Player");
        player.tag = "Player";
        playerRend = player.AddComponent<SpriteRenderer>();
        playerTxf = player.transform;

        pastPlayers = new List<GameObject>();
        // Twenty-five empty placeholders parked at z 100 fill the shadow queue, so LateUpdate can
        // remove the oldest entry from its first frame on; they carry no SpriteRenderer, which is
        // why the fade loop checks for null.
        for (int i = 0; i < 25; i++)
        {
            GameObject past = new GameObject("A Player Shadow");
            past.transform.position = new Vector3(0, 0, 100);
            pastPlayers.Add(past);
        }

        spriteSheet = Resources.Load<Texture2D>(@"Sprites/runningManSheet");
        //texture width and height
        float sheetWidth = spriteSheet.width;
        float sheetHeight = spriteSheet.height;
        //individual frame width and height
        float frameWidth = sheetWidth / 5f;
        float frameHeight = sheetHeight / 10f;
        //from left

        for (int i = 0; i < 5; i++)
        {
            //from bottom
            for (int j = 0; j < 10; j++)
            {
                Sprite sprite = Sprite.Create(spriteSheet, new Rect(i * frameWidth, j * frameHeight, frameWidth, frameHeight), new Vector2(0.5f, 0.5f));
                spriteFrames.Add(sprite);
            }
        }
        frameNo = 0;
        playerRend.sprite = spriteFrames[frameNo];
        secPerFrame = 0.15f;

        dyingSheet = Resources.Load<Texture2D>(@"Sprites/dyingMan");
        //texture width and height
        sheetWidth = dyingSheet.width;
        sheetHeight = dyingSheet.height;
        //individual frame width and height
        frameWidth = sheetWidth / 5f;
        // The dying sheet is a 5 by 4 grid read from the top row down and left to right, giving 20
        // frames, so index 0 is the top-left cell that Die shows first.
        frameHeight = sheetHeight / 4f;
        //from left
        for (int i = 3; i >= 0; i--)
        {
            for (int j = 0; j < 5; j++)
            {
                if (j != 5 || i <= 3)
                {
                    Sprite sprite = Sprite.Create(dyingSheet, new Rect(j * frameWidth, i * frameHeight, frameWidth,
                    frameHeight), new Vector2(0.5f, 0.5f));
                    dyingFrames.Add(sprite);
                }
            }
        }

        //energy
        energyBar = new GameObject("The Bar");
        energyBarR = energyBar.AddComponent<SpriteRenderer>();
        energyBarS = Resources.Load<Sprite>(@"Sprites/energyBar");
        energyBarR.sprite = energyBarS;
        energyBar.transform.localPosition = new Vector3(-5, -4.5f);
        energyBar.transform.localScale = new Vector3(2, 1);

        energyBarFrame = new GameObject("The Frame");
        energyBarFrameR = energyBarFrame.AddComponent<SpriteRenderer>();
        energyBarFrameS = Resources.Load<Sprite>(@"Sprites/energyBarFrame");
        energyBarFrameR.sprite = energyBarFrameS;
        energyBarFrame.transform.localPosition = new Vector3(-5, -4.5f, -1);
        energyBarFrame.transform.localScale = new Vector3(2, 1);

        //Score
        scoreDisplay = new GameObject("Score Display");
        scoreDisplay.transform.localPosition = new Vector3(-6.25f, -4f, -1f);
        scoreMesh = scoreDisplay.AddComponent<TextMesh>();
        scoreMesh.font = Resources.Load<Font>("Fonts/Fabrica");
        scoreMesh.fontSize = 20;
        scoreMesh.characterSize = 0.15f;
        scoreMesh.color = Color.white;
        scoreMesh.text = "Score:";
        scoreDisplay.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Fonts/Fabrica");

        //Sound
        song = Resources.Load<AudioClip>(@"Music/RunningMusic");
        deathSound = Resources.Load<AudioClip>(@"Sounds/Death");
        radio = player.AddComponent<AudioSource>();
        radio.clip = song;
        radio.loop = true;
        radio.Play();

        // Off-screen placeholders with zero size until Start reads the line's position.
        x = -100f;
        width = 0f;
        y = -100f;
        height = 0f;
    }

    /// <summary>
    /// Adds 20 energy capped at maxEnergy, raises combo up to 10, restarts the combo timer and adds
    /// combo times 200 points, so the third pickup in a chain, each within five seconds of the
    /// last, scores 600.
    /// </summary>
    internal void ScoreEnergy()
    {
        energy += 20;
        if (energy > maxEnergy) energy = maxEnergy;
        if (combo < comboMax) combo++;
        comboTimer = 0;
        score += combo * 200;
    }

    /// <summary>
    /// Subtracts 40 energy with no floor; the below-zero check in LateUpdate is what turns a hit
    /// into death.
    /// </summary>
    internal void HitPain()
    {
        energy -= 40;
    }

    /// <summary>
    /// Axis-aligned box test that treats each transform's local scale as its size and its position
    /// plus half that scale as its centre. Example: the running player (0.6 by 0.75) against a 1 by
    /// 1 object overlaps when the centres are less than 0.8 apart in x and 0.875 apart in y;
    /// touching edges don't count because the tests are strict.
    /// </summary>
    internal bool Collide(Transform txf)
    {
        //true values scale
        float playerW = playerTxf.localScale.x;
        float playerH = playerTxf.localScale.y;
        float txfW = txf.localScale.x;
        float txfH = txf.localScale.y;
        //local positiooon
        float playerXlocal = playerTxf.localPosition.x + playerW / 2;
        float playerYlocal = playerTxf.localPosition.y + playerH / 2;
        float txfXlocal = txf.localPosition.x + txfW / 2;
        float txfYlocal = txf.localPosition.y + txfH / 2;

        float dx = playerXlocal - txfXlocal;
        float dy = playerYlocal - txfYlocal;

        float combinedHalfWidths = (playerW + txfW) / 2;
        float combinedHalfHeights = (playerH + txfH) / 2;

        if (Mathf.Abs(dx) < Mathf.Abs(combinedHalfWidths))
        {
            if (Mathf.Abs(dy) < Mathf.Abs(combinedHalfHeights))
            {
                return true;
            }
        }
        return false;
    }

    // Use this for initialization
    void Start()
    {
        // Start runs after every Awake, so the Line found here can give its current point and
        // Awake's placeholders are replaced. Initial energy is maxEnergy plus five times line
        // speed, e.g. 150 + 5 × 4 = 170 at speed 4.
        line = FindObjectOfType<Line>();
        Vector3 loc = line.CurPt();
        x = loc.x;
        y = loc.y + line.Size;
        width = 0.6f;
        height = 0.75f;
        energy = maxEnergy + line.Speed * 5;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (Input.GetKeyDown("k") && !dying)
        {
            Die();
        }

        if (!dying)//not dead
        {
            Vector3 loc = line.CurPt();
            // The runner stands 5 units left of the line's current point, raised by half the line
            // size plus 0.375, which is half of the 0.75 running height.
            x = loc.x - 5 /* right of left */;
            y = loc.y + line.Size / 2 /* from line */ + 0.375f /* from center */;

            //animation
            frameAcc += Time.deltaTime * line.Speed;
            if (frameAcc > secPerFrame)
            {
                frameAcc -= secPerFrame;
                frameNo--;
                if (frameNo < 0) frameNo += 50;
                playerRend.sprite = spriteFrames[frameNo];
            }

            //shadows
            for (int i = 0; i < pastPlayers.Count; i++)
            {
                // Shadows slide left at line speed, so the trail drifts behind the runner as the
                // line scrolls.
                pastPlayers[i].transform.localPosition += new Vector3(-Time.deltaTime * line.Speed, 0);
            }

            //energy
            energy -= Time.deltaTime * line.Speed;

            if (combo > 0)
            {
                comboTimer += Time.deltaTime;
                // Combo resets once comboTimer passes 5 s; comboTimer itself is reset only by
                // ScoreEnergy.
                if (comboTimer > comboMaxTimer) combo = 0;
            }

            if (energy < 0 && !dying)
            {
                Die();
                energy = 0;
            }

            //energy bar
            energyBar.transform.localScale = energy > maxEnergy ? new Vector3(2, 1) : new Vector3(2 * (energy / maxEnergy), 1);

            //the score
            scoreMesh.text = "Score: " + string.Format("{0:00000000,0}", GetScore());

            //assign
            playerTxf.localPosition = new Vector3(x, y);
            playerTxf.localScale = new Vector3(width, height);

            //shadow things
            Destroy(pastPlayers[0]);
            pastPlayers.RemoveAt(0);

            GameObject shadow = Instantiate(player);
            shadow.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.5f);
            Destroy(shadow.GetComponent<AudioSource>());
            pastPlayers.Add(shadow);
        }
        else//dead
        {
            // For one second the runner stays at the position and size that Die set, reapplied
            // each frame.
            deathAccumulator += Time.deltaTime;
            if (deathAccumulator < 1)
            {
                playerTxf.localPosition = new Vector3(x, y);
                playerTxf.localScale = new Vector3(width, height);
            }
            else
            {
                Destroy(pastPlayers[0]);
                pastPlayers.RemoveAt(0);

                GameObject shadow = Instantiate(player);
                shadow.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.5f);
                Destroy(shadow.GetComponent<AudioSource>());
                pastPlayers.Add(shadow);
                
                // The first falling frame sets an upward speed of 2; after that y moves by twice
                // ySpeed per second and ySpeed loses 2 per second, so the runner rises for one
                // second, about 2 units, then falls.
                if (!deathFalling)
                {
                    ySpeed = 2;
                    deathFalling = true;
                }
                else if (y < -20)
                {
                    PlayerPrefs.SetInt("NewScore", System.Convert.ToInt32(GetScore()));
                    UnityEngine.SceneManagement.SceneManager.LoadScene(4);
                }
                //animation
                frameAcc += Time.deltaTime * line.Speed;
                // The dying animation counts up and stops at frame 17 of 20, paced like the run by
                // frameAcc.
                if (frameAcc > secPerFrame && frameNo < 17)
                {
                    frameAcc -= secPerFrame;
                    frameNo++;
                    playerRend.sprite = dyingFrames[frameNo];
                }

                y += ySpeed * 2 * Time.deltaTime;
                ySpeed -= 2 * Time.deltaTime;
                playerTxf.localPosition = new Vector3(x, y);
                playerTxf.localScale = new Vector3(width, height);
            }
        }

        //shadow fade
        for(int i = 0; i < pastPlayers.Count; i++)
        {
            SpriteRenderer r = pastPlayers[i].GetComponent<SpriteRenderer>();
            if (r != null) r.color -= new Color(0,0,0,0.02f);
        }
    }

    /// <summary>
    /// Swaps the looping music for the one-shot death sound, stops the line, the items and the
    /// background, removes player input and its exit button, and shows the first dying frame. It
    /// then resizes the player to the dying sprite's size, shifts it by (0.21, 0.11) and sets
    /// dying. Each FindObjectOfType result is used directly, so those objects must exist in the
    /// scene.
    /// </summary>
    private void Die()
    {
        //music
        radio.Stop();
        radio.loop = false;
        radio.clip = deathSound;
        line.Stop();
        radio.Play();

        //pain and energy
        FindObjectOfType<PainItem>().Kill();
        FindObjectOfType<EnergyItem>().Kill();

        FindObjectOfType<Background>().Stop();

        //animation

        playerRend.sprite = dyingFrames[0];
        
        //destroy input
        Destroy(FindObjectOfType<ProcessInput>().exitBtn);
        Destroy(FindObjectOfType<ProcessInput>());

        // Resets the animation counters so the dying sequence starts at frame 0 with an empty
        // accumulator.
        frameAcc = 0;
        frameNo = 0;

        width = 0.307f;
        height = 0.4101f;
        x += 0.21f;
        y += 0.11f;

        dying = true;
    }

    /// <summary>
    /// Ten times the line's score plus pickup points, e.g. a line score of 300 and 1,200 pickup
    /// points give 4,200.
    /// </summary>
    private double GetScore()
    {
        return 10d * line.Score + score;
    }
}
