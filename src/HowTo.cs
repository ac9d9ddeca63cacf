using UnityEngine;
using UnityEngine.SceneManagement;

public class HowTo : MonoBehaviour {
	GameObject howTo;
	Sprite howToImg;
	SpriteRenderer howToRend;
	AudioSource radio;

	AudioClip song;

	// Use this for initialization
	void Start () {
		howTo = new GameObject ("HOW TO??");
		howToImg = Resources.Load<Sprite> ("Menu/Instructions");
		howToRend = howTo.AddComponent<SpriteRenderer> ();
		howToRend.sprite = howToImg;
		howTo.transform.localScale = new Vector3 (1.75f, 1.75f);

		song = Resources.Load<AudioClip> ("Music/Menu_Song");
		radio = howTo.AddComponent<AudioSource> ();
		radio.clip = song;
		radio.loop = true;
		radio.Play ();

		float targetaspect = 16.0f / 9.0f; //Intended screen size
		// On a 4:3 screen, scaleheight is 1.333 / 1.778 = 0.75, giving bars of 0.125 above and
		// below. Wider screens get bars at the sides instead.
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
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			// Any left click, anywhere on the screen, loads scene 1.
			SceneManager.LoadScene (1);
		}
	}
}
