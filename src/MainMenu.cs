/*
 * Builds the title menu at runtime and runs its music and mouse-driven buttons. Awake sets the
 * main camera's orthographic size and starts a looping menu track on an AudioSource it adds to the
 * camera. Start creates sprite objects for two backgrounds, two title pieces and three buttons,
 * then fits the camera viewport to 16:9. Only after that does it turn each button's sprite bounds
 * into screen-pixel corners, because both the bounds and WorldToScreenPoint depend on the sprites
 * and viewport already being set. Update keeps the music going, wobbles the titles, and hit-tests
 * the mouse against those stored corners to swap each button's sprite and act on a left click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

	private GameObject background;
	private GameObject background2;
	private GameObject title;
	private GameObject title2;
	private GameObject playBtn;
	private GameObject exitBtn;
	private GameObject howToBtn;

	private Sprite backgroundImg;
	private SpriteRenderer backgroundRend;
	private Sprite background2Img;
	private SpriteRenderer background2Rend;
	private Sprite titleImg;
	private SpriteRenderer titleRend;
	private Sprite title2Img;
	private SpriteRenderer title2Rend;
	private Sprite playBtnActive;
	private Sprite playBtnInactive;
	private SpriteRenderer playRend;
	private Sprite exitBtnActive;
	private Sprite exitBtnInactive;
	private SpriteRenderer exitRend;
	private Sprite howToBtnActive;
	private Sprite howToBtnInactive;
	private SpriteRenderer howToRend;

	private AudioClip song;
	private AudioSource radio;

	/// <summary>
	/// Seconds since the menu began. It feeds the sine and cosine that wobble the titles.
	/// </summary>
	private float accumulator; //Used by the title rotation

	/// <summary>
	/// Screen-pixel corners of each button: the Start field is the lower-left of the sprite bounds,
	/// the End field the upper-right, both taken at the bounds' near z.
	/// </summary>
	private Vector3 playEnd;
	private Vector3 playStart;
	private Vector3 htEnd;
	private Vector3 htStart;
	private Vector3 exitEnd;
	private Vector3 exitStart;


	// Use this for initialization
	void Awake () {
		Camera camera = Camera.main;
		// The orthographic size is half the visible height, so the view is 28 world units tall;
		// the positions set in Start are laid out for that view.
		camera.orthographicSize = 14;

		song = Resources.Load <AudioClip>("Music/Menu_Song");

		// The music source sits on the camera's GameObject, so it stays there for as long as the
		// camera object does.
		radio = camera.gameObject.AddComponent<AudioSource> ();
		radio.clip = song;
		radio.loop = true;
		radio.Play ();
	}

	void Start() {
		//Create empty GOs for spriterenderers
		background = new GameObject("The Background");
		background2 = new GameObject ("The Background2");
		title = new GameObject("The Title");
		title2 = new GameObject("Also The Title");
		playBtn = new GameObject("The Play Button");
		exitBtn = new GameObject("The Exit Button");
		howToBtn = new GameObject("The How-to Button");

		//Grab sprites from resources folder
		backgroundImg = Resources.Load<Sprite>("Menu/Menu_Background");
		background2Img = Resources.Load<Sprite>("Menu/Menu_Hills");

		titleImg = Resources.Load<Sprite>("Menu/Earth_Wave_Earth");
		title2Img = Resources.Load<Sprite>("Menu/Earth_Wave_Wave");

		playBtnActive = Resources.Load<Sprite>("Menu/Menu_Begin");
		playBtnInactive = Resources.Load<Sprite>("Menu/Menu_Begin_Inactive");

		exitBtnActive = Resources.Load<Sprite>("Menu/Menu_Quit");
		exitBtnInactive = Resources.Load<Sprite>("Menu/Menu_Quit_Inactive");

		howToBtnActive = Resources.Load<Sprite>("Menu/Menu_HowTo");
		howToBtnInactive = Resources.Load<Sprite>("Menu/Menu_HowTo_Inactive");

		//Add spriterenderers to GOs
		backgroundRend = background.AddComponent<SpriteRenderer>();
		background2Rend = background2.AddComponent <SpriteRenderer>();
		titleRend = title.AddComponent<SpriteRenderer>();
		title2Rend = title2.AddComponent <SpriteRenderer>();
		playRend = playBtn.AddComponent<SpriteRenderer>();
		exitRend = exitBtn.AddComponent<SpriteRenderer>();
		howToRend = howToBtn.AddComponent<SpriteRenderer>();

		//Set main sprite to each spriterenderer
		backgroundRend.sprite = backgroundImg;
		background2Rend.sprite = background2Img;
		titleRend.sprite = titleImg;
		title2Rend.sprite = title2Img;
		playRend.sprite = playBtnInactive;
		exitRend.sprite = exitBtnInactive;
		howToRend.sprite = howToBtnInactive;

		//Initializing sprites' positions
		background.transform.localPosition = new Vector3(0, 0, 15);
		background.transform.localScale = new Vector3(1.5f, 1f, 1);
		background2.transform.localPosition = new Vector3(0.5f, -7.5f, 10);
		background2.transform.localScale = new Vector3(1.275f, 0.675f, 1);
		title.transform.localPosition = new Vector3(-15, 1.5f, 5);
		title.transform.localScale = new Vector3(1f, 1f, 1);
		title2.transform.localPosition = new Vector3(7.5f, -2, 5);
		title2.transform.localScale = new Vector3(1f, 1f, 1);
		playBtn.transform.localPosition = new Vector3(-12.5f, -9.5f, 8);
		playBtn.transform.localScale = new Vector3(1f, 1f, 1);
		exitBtn.transform.localPosition = new Vector3(22.5f, 12.75f, 8);
		exitBtn.transform.localScale = new Vector3(0.75f, 0.75f, 1);
		howToBtn.transform.localPosition = new Vector3(15, -10, 8);
		howToBtn.transform.localScale = new Vector3(0.75f, 1f, 1);

		// These are the starting tilts only; Update keeps adding to these angles every frame.
		title.transform.localEulerAngles = new Vector3 (0, 0, -15);
		title2.transform.localEulerAngles = new Vector3 (0, 0, -11);

		Camera camera = Camera.main;

		//Adjust camera to be 16:9, our target aspectRatio. Keeps our 360-defining width throughout all resolutions
		float targetAspect = 16.0f / 9.0f;
		
		// determine the game window's current aspect ratio
		float windowaspect = (float)Screen.width / (float)Screen.height;
		
		// current viewport height should be scaled by this amount
		float scaleheight = windowaspect / targetAspect;
		
		// Worked example: a 1024x768 window gives an aspect of 1.333 and a scaleheight of 0.75.
		// The letterbox viewport is then 0.75 high with y = 0.125. An exact 16:9 window gives 1.0,
		// which takes the pillarbox branch with a full-width viewport.
		Rect rect;
		float scalewidth;
		Rect newrect;

		// if scaled height is less than current height, add letterbox
		if (scaleheight < 1.0f)
		{  
			rect = camera.rect;
			
			rect.width = 1.0f;
			rect.height = scaleheight;
			rect.x = 0;
			rect.y = (1.0f - scaleheight) / 2.0f;
			
			camera.rect = rect;
		}
		else // add pillarbox
		{
			// Worked example: a 2560x1080 window gives an aspect of 2.370 and a scaleheight of
			// 1.333. That makes scalewidth 0.75, centred at x = 0.125.
			scalewidth = 1.0f / scaleheight;

			newrect = camera.rect;
			
			newrect.width = scalewidth;
			newrect.height = 1.0f;
			newrect.x = (1.0f - scalewidth) / 2.0f;
			newrect.y = 0;
			
			camera.rect = newrect;
			
		}

		//Create and set points for "button" detection 	
		// Button rectangles are turned into screen pixels once, here, after the viewport is set;
		// resizing the window later does not update them.
		playStart = camera.WorldToScreenPoint (new Vector3 (playRend.bounds.min.x, playRend.bounds.min.y, playRend.bounds.min.z));
		playEnd = camera.WorldToScreenPoint (new Vector3 (playRend.bounds.max.x, playRend.bounds.max.y, playRend.bounds.min.z));
		htStart = camera.WorldToScreenPoint (new Vector3 (howToRend.bounds.min.x, howToRend.bounds.min.y, howToRend.bounds.min.z));
		htEnd = camera.WorldToScreenPoint (new Vector3 (howToRend.bounds.max.x, howToRend.bounds.max.y, howToRend.bounds.min.z));
		exitStart = camera.WorldToScreenPoint (new Vector3 (exitRend.bounds.min.x, exitRend.bounds.min.y, exitRend.bounds.min.z));
		exitEnd = camera.WorldToScreenPoint (new Vector3 (exitRend.bounds.max.x, exitRend.bounds.max.y, exitRend.bounds.min.z));
	}

	void Update() {
		// Restarts the clip whenever the source is not playing, in addition to the loop flag set
		// in Awake.
		if(!radio.isPlaying) {
			radio.Play();
		}

		accumulator += Time.deltaTime;

		/*
		 * Wobbles the two title images back and forth over time
		 */
		title.transform.localEulerAngles += new Vector3(0, 0, -Mathf.Sin(2*accumulator)/10);
		title2.transform.localEulerAngles += new Vector3(0, 0, -Mathf.Cos(2.5f*accumulator)/10);

		//Interact with buttons based of mouse detection and position
		Vector3 mouse = Input.mousePosition;

		// The bounds checks are strict, so a pointer exactly on an edge counts as outside. A click
		// here stops the music before loading build scene 2.
		if (mouse.x > playStart.x && mouse.x < playEnd.x && mouse.y > playStart.y && mouse.y < playEnd.y) {
			playRend.sprite = playBtnActive;
			if (Input.GetMouseButtonDown (0)) {
				radio.Stop ();
				SceneManager.LoadScene (2);
			}
		} else {
			playRend.sprite = playBtnInactive;
		}
		if (mouse.x > htStart.x && mouse.x < htEnd.x && mouse.y > htStart.y && mouse.y < htEnd.y) {
			howToRend.sprite = howToBtnActive;
			if (Input.GetMouseButtonDown (0)) {
				// Unlike Play, this loads build scene 3 without stopping the music first.
				SceneManager.LoadScene (3);
			}
		} else {
			howToRend.sprite = howToBtnInactive;
		}
		if (mouse.x > exitStart.x && mouse.x < exitEnd.x && mouse.y > exitStart.y && mouse.y < exitEnd.y) {
			exitRend.sprite = exitBtnActive;
			if (Input.GetMouseButtonDown (0)) {
				// Application.Quit has no effect inside the editor; it only closes a built player.
				Application.Quit ();
			}
		} else {
			exitRend.sprite = exitBtnInactive;
		}
	}
}
