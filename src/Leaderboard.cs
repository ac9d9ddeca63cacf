using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Leaderboard : MonoBehaviour {
	public GameObject exitBtn;
	
	GameObject leaderBoard, catrOBJ, scoreDisplay;
	Sprite background, catr, exitBtnActive, exitBtnInactive;
	SpriteRenderer backRend, catrRend, exitRend;

	AudioSource radio;

	AudioClip song;

	public TextMesh scoreMesh;
	Canvas inputs;
	InputField nameInput;
	Button submitBtn;

	Vector3 exitEnd;
	Vector3 exitStart;

	string inputField;

	public float longestLine;

	bool clickAway;
	// Use this for initialization
	void Awake() {
		// Start calls ActivateInputField on nameInput, so the lookup must happen in Awake. It
		// takes the first InputField and Button found in the scene.
		nameInput = FindObjectOfType<InputField> ();
		submitBtn = FindObjectOfType<Button> ();
		// Both the button and the Return key go through AddScore.
		submitBtn.onClick.AddListener (() => AddScore ());					
	}
	void Start () {
		longestLine = 0f;
		// Creates GameObject from script. Background.
		leaderBoard = new GameObject();
		background = Resources.Load<Sprite>("Menu/High_Score");
		backRend = leaderBoard.AddComponent<SpriteRenderer> ();
		backRend.sprite = background;
		leaderBoard.transform.localScale = new Vector3 (1.75f, 1.75f);

		// Creates GameObject from script. CATR.
		catrOBJ = new GameObject();
		catr = Resources.Load<Sprite> ("Menu/CATR");
		catrRend = catrOBJ.AddComponent<SpriteRenderer> ();
		catrRend.sprite = catr;
		catrOBJ.transform.localScale = new Vector3 (1.75f, 1.75f);

		// Sets music on repeat.
		song = Resources.Load<AudioClip> ("Music/Menu_Song");
		radio = leaderBoard.AddComponent<AudioSource> ();
		radio.clip = song;
		radio.loop = true;
		radio.Play ();

		// Creates GameObject from script. Exit Button.
		exitBtn = new GameObject("The Exit Button");
		exitBtnActive = Resources.Load<Sprite> ("Menu/Menu_Quit");
		exitBtnInactive = Resources.Load<Sprite> ("Menu/Menu_Quit_Inactive");
		exitRend = exitBtn.AddComponent<SpriteRenderer> ();
		exitRend.sprite = exitBtnInactive;
		exitBtn.transform.localPosition = new Vector3 (8.0f, 4.5f, -2.0f);
		exitBtn.transform.localScale = new Vector3 (0.25f, 0.25f, 1.0f);

		// Focuses the input field so that user can type their name immediately without clicking on the
		// field first. 
		nameInput.ActivateInputField ();

		// Ensures correct aspect ratio.
		float targetaspect = 16.0f / 9.0f; //Intended screen size
		float windowaspect = (float)Screen.width / (float)Screen.height; // Our screen size
		float scaleheight = windowaspect / targetaspect; // difference between screen and intended.
		Camera camera = Camera.main;
		// Sets camera view according to our screen size.
		if (scaleheight < 1.0f) {  
			Rect rect = camera.rect;

			rect.width = 1.0f;
			rect.height = scaleheight;
			rect.x = 0;
			rect.y = (1.0f - scaleheight) / 2.0f;

			camera.rect = rect;
		} else {
			float scalewidth = 1.0f / scaleheight;

			Rect rect = camera.rect;

			rect.width = scalewidth;
			rect.height = 1.0f;
			rect.x = (1.0f - scalewidth) / 2.0f;
			rect.y = 0;

			camera.rect = rect;
		}

		// Upon movement mouse relative position within the rectangular sprite is calculated.
		exitStart = Camera.main.WorldToScreenPoint(new Vector3(exitRend.bounds.min.x,exitRend.bounds.min.y,exitRend.bounds.min.z));
		exitEnd = Camera.main.WorldToScreenPoint(new Vector3(exitRend.bounds.max.x,exitRend.bounds.max.y,exitRend.bounds.min.z));
	}
	
	// Update is called once per frame
	void Update () {
		// If the player pressed enter the score is added, or can exit to play again.
		// If player clicks elsewhere they can play again.
		if (Input.GetKeyDown ("return")) {
			// If this is the first time and the buttons are visible then the score is submitted
			// if the buttons are not visible then it must be the second time and thus it'll return to the menu.
			if (submitBtn.transform.position.x > -50.0f) {
				AddScore ();
			} else {
				SceneManager.LoadScene(2);
			}
		}

		// Mouse screen position is checked against the button area.  If within that area and clicked it
		// will return to the menu, if hovering it will change sprite.
		Vector3 mousePos = Input.mousePosition;
		if (mousePos.x > exitStart.x && mousePos.x < exitEnd.x) {
			if (mousePos.y > exitStart.y && mousePos.y < exitEnd.y) {
				exitRend.sprite = exitBtnActive;
				if (Input.GetMouseButtonDown (0)) {
					SceneManager.LoadScene (1);
					return;
				} 

			} else {
				exitRend.sprite = exitBtnInactive;
			}
		} else {
			exitRend.sprite = exitBtnInactive;
		}

		// If user clicks on screen, scores will be shown and can be returned to the menu with a click.
		if (Input.GetMouseButtonDown (0)) {
			// clickAway is set only by displayScores, so before submission only the exit button
			// reacts to clicks.
			if (clickAway) {
				SceneManager.LoadScene (2);
			}
		}

	}

	/// <summary>
	/// Takes current score and player entered name and cycles through high scores to see if score is higher than any of the saved.
	/// If they are then displayed respectively on screen along with their corrosponding name already saved.
	/// </summary>
	private void AddScore() {
		// An empty name skips the insertion, but NewScore is still deleted and the table is still
		// shown.
		base.name = nameInput.text;
		if (base.name.Length > 0) {
			// Gets last released score
			int curScore = PlayerPrefs.GetInt("NewScore");
			string curName = base.name;
			// This keeps ten slots in descending order by carrying each displaced entry down. With
			// 900, 500, 300 and a new 600, the slots become 900, 600, 500, 300. An equal score is
			// not displaced, so the newer entry goes below it. An entry pushed past slot 9 is
			// dropped.
			for (int i = 0; i < 10; i++) {
				// If high score key exists and the score is more than the last released score.
				if (PlayerPrefs.HasKey (i + "HScore")) {
					if (PlayerPrefs.GetInt (i + "HScore") < curScore) {
						int tempScore1 = PlayerPrefs.GetInt (i + "HScore");
						string tempName = PlayerPrefs.GetString (i + "HScoreName");
						// Sets the corrosponding playerPreferece containing high scores.
						PlayerPrefs.SetInt (i + "HScore", curScore);
						PlayerPrefs.SetString (i + "HScoreName", curName);
						curScore = tempScore1;
						curName = tempName;
					}
				// If there is no key it will set the current score to the current place in the cycle.
				} else {
					PlayerPrefs.SetInt (i + "HScore", curScore);
					PlayerPrefs.SetString (i + "HScoreName", curName);
					// Once an empty slot takes the carried entry, every later empty slot is filled
					// with 0 and an empty name. After the first submission all ten keys therefore
					// exist.
					curScore = 0;
					curName = string.Empty;
				}
			}
		}

		// Resetting the last released score
		PlayerPrefs.DeleteKey ("NewScore");


		displayScores ();
	}

	/// <summary>
	/// Displays the scores.  Gets all high scores and their respective players and places them in the correct order.
	/// </summary>
	private void displayScores() {
		// The field and button are moved away rather than destroyed, because the Return-key check
		// reads the button's x position.
		nameInput.transform.position = new Vector3 (-100.0f, -100.0f, 20.0f);
		submitBtn.transform.position = new Vector3 (-100.0f, -100.0f, 20.0f);
		// Deletes and makes invisible the button and inputfield.

		// Creates and moves the highscore text to visible area.
		scoreDisplay = new GameObject ("Score Display");
		scoreDisplay.transform.localPosition = new Vector3 (-0.5f, 2.8f, -1f);
		scoreMesh = scoreDisplay.AddComponent<TextMesh> ();
		scoreMesh.font = Resources.Load<Font> ("Fonts/Fabrica");
		scoreMesh.fontSize = 38;
		scoreMesh.characterSize = 0.15f;
		scoreMesh.color = Color.white;
		scoreMesh.text = GetHighScores ();
		scoreMesh.alignment = TextAlignment.Center;
		scoreDisplay.GetComponent<MeshRenderer> ().material = Resources.Load<Material> ("Fonts/Fabrica");

		// Based on width of textbox shifts text left to remain in center of screen.
		float offset = GetWidth(scoreMesh);
		scoreDisplay.transform.localPosition = new Vector3 (-(offset/2), 2.8f, -1f);

		// Changes character to reflect highscore.
		catrOBJ.transform.position = new Vector3 (0f, -3.4f, -0.4f);

		clickAway = true;
	}

	/// <summary>
	/// Gets the high scores.
	/// Takes each number item from the high score number cycle and formats each high score with 00000000,0 with the 
	/// respective name length indented to allow for proper spacing.  We do this to ensure proper right alignment of the score
	/// from the inital viewing.
	/// </summary>
	/// <returns>The high scores.</returns>
	private string GetHighScores() {
		string scArea = string.Empty;
		for (int i = 0; i < 10; i++) {
			// The score is zero-padded to nine digits with the current culture's group separator.
			// For example, 1234 becomes 000,001,234 under en-US.
			scArea += string.Format ("{1:##}: {2,30} - {0:00000000,0}\r\n", PlayerPrefs.GetInt (i + "HScore"), i+1, PlayerPrefs.GetString (i + "HScoreName"));
		}
		return scArea;
	}

	/// <summary>
	/// Gets the width.
	/// Cycles through each character in the text box and calculates their respective size and compiles them to the widest
	/// line in the box.
	/// </summary>
	/// <returns>The width.</returns>
	/// <param name="mesh">Mesh.</param>
	private float GetWidth(TextMesh mesh)
	{
		float width = 0;
		// The split must match the "\r\n" that GetHighScores appends. The trailing empty line
		// measures 0.
		foreach (string line in mesh.text.Split(new string[] {"\r\n"}, System.StringSplitOptions.None))
		{
			width = 0;
			foreach (char c in line)
			{
				CharacterInfo ci;
				// Characters not found in the font add no width.
				if (mesh.font.GetCharacterInfo(c, out ci, mesh.fontSize, mesh.fontStyle))
				{
					//render width formula: TextMesh.characterSize * 0.1f * CharacterInfo.advance;
					width += ci.advance;
				}
			}
			// longestLine is a field that is reset only in Start, so it keeps the widest line
			// across calls.
			if (width > longestLine) {
				longestLine = width;
			}
		}

		// Advance units become world units through characterSize * 0.1. A longest line of 600
		// gives 600 * 0.15 * 0.1 = 9 units, so the text is shifted left by 4.5.
		return longestLine * mesh.characterSize * 0.1f;
	}

	private void btnSubmit() {

	}
}
