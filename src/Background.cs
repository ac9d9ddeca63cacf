/*
 * Builds a scrolling parallax backdrop of clouds, close mountains and far mountains over a fixed
 * sky, using sprites loaded from Resources. Start loads the sprites and places two copies of each
 * moving layer plus the sky. Each frame, Update reads the speed from the Line object and, while
 * run is set, shifts every copy left at a fraction of that speed set per layer. When no copy of a
 * layer is left at or right of x = 2, a fresh copy is spawned off to the right, and copies past x
 * = -20 are destroyed. Stop freezes all movement.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds background sprites and the logic for animating them.
/// </summary>
public class Background : MonoBehaviour {

	private int focal_point_speed;
	/// <summary>
	/// speed is refreshed from line.Speed every frame in Update and scales the movement of every
	/// layer.
	/// </summary>
	private float layer1, layer2, layer3, layer4, speed;
	/// <summary>
	/// Each of these holds the object most recently created for its layer, while the lists below
	/// track all live copies.
	/// </summary>
	private GameObject mountainClouds, closeMountain, farMountain, sky;
	/// <summary>
	/// Live copies of each scrolling layer; the sky is not kept here because it never moves.
	/// </summary>
	private List<GameObject> mountainCloudsList, closeMountainList, farMountainList;
	private SpriteRenderer mountainCloudsSR, closeMountainSR, farMountainSR, skySR;
	private Sprite mountainSkyIMG, mountainFarIMG, mountainCloseIMG, mountainCloudsIMG;

	/// <summary>
	/// Looked up with FindObjectOfType whenever a sprite is created during Start, so it is set
	/// before the first Update reads it.
	/// </summary>
	private Line line;				//Y-value of the line.  This dictates layer's speed.
	/// <summary>
	/// Cleared by Stop; Update keeps reading the speed but moves and spawns nothing while it is
	/// false.
	/// </summary>
	private bool run;

	/// <summary>
	/// Start this instance.  Initializes all values.
	/// </summary>
	void Start () {
		mountainCloudsList = new List<GameObject> ();
		closeMountainList = new List<GameObject> ();
		farMountainList = new List<GameObject> ();

		// The sprites are loaded before initialBackgrounds runs, because every renderer created
		// there takes one of these references.
		mountainSkyIMG = Resources.Load ("Backgrounds/mountainSky", typeof(Sprite)) as Sprite;
		mountainFarIMG = Resources.Load ("Backgrounds/mountainFar", typeof(Sprite)) as Sprite;
		mountainCloseIMG = Resources.Load ("Backgrounds/mountainClose", typeof(Sprite)) as Sprite;
		mountainCloudsIMG = Resources.Load ("Backgrounds/mountainClouds", typeof(Sprite)) as Sprite;

		run = true;

		initialBackgrounds ();
	}

	/// <summary>
	/// Update this instance.  Gets the speed from the line and recalculates layer information.
	/// </summary>
	void Update() {
		speed = line.Speed;

		if (run) {
			cloudIteration();
			closeMountainIteration();
			farMountainIteration();
		}
	}

	/// <summary>
	/// Moves the cloud layer and deletes sprites that leave the screen.
	/// </summary>
	private void cloudIteration() {
		// update stays true only if no cloud is at or right of x = 2, which means the right side
		// needs a new copy.
		bool update = true;
		List<int> deleted = new List<int> ();
		for (int i = 0; i < mountainCloudsList.Count; i++) {
			// Clouds move at 0.6 of speed times line.frequency, against 0.4 and 0.2 for the
			// mountain layers, which gives the parallax; for example, speed 5, frequency 1 and a
			// 0.02 s frame move clouds 0.06 units, close mountains 0.04 and far mountains 0.02.
			mountainCloudsList [i].transform.position += new Vector3 (-(Time.deltaTime * speed * line.frequency * 0.6f), 0);
			// Past x = -20 a copy counts as off screen, and its index is queued so the list is not
			// changed while the loop walks it.
			if (mountainCloudsList[i].transform.position.x < -20.0f) {
				deleted.Add (i);
			}
			if (mountainCloudsList[i].transform.position.x >= 2.0f) {
				update = false;
			}
		}
		// Spawning comes before deletion, so the new copy is appended at the end and leaves the
		// earlier queued indices untouched.
		if (update == true) {
			initNewClouds ();
		}
		foreach (int i in deleted) {
			GameObject killMe = mountainCloudsList [i];
			mountainCloudsList [i] = null;
			mountainCloudsList.Remove (mountainCloudsList[i]);
			Destroy (killMe);
		}
	}

	private void initNewClouds() {
		mountainClouds = new GameObject ("mountainClouds");
		mountainCloudsSR = new SpriteRenderer ();

		line = FindObjectOfType<Line> ();

		mountainCloudsSR = mountainClouds.AddComponent<SpriteRenderer> ();
		mountainCloudsSR.sprite = mountainCloudsIMG;
		mountainCloudsSR.transform.localScale = new Vector3 (1.75f, 1.75f);
		// Spawned at x = 17, which is 15 units right of the threshold of 2 and matches the 15-unit
		// gap between the initial cloud copies at 2 and -13.
		mountainClouds.transform.position = new Vector3 (17.0f, 3.5f, 3.0f);
		mountainCloudsList.Add (mountainClouds);
	}

	/// <summary>
	/// Moves the close mountain layer and deletes sprites that leave the screen.
	/// </summary>
	private void closeMountainIteration() {
		bool update = true;
		List<int> deleted = new List<int> ();
		for (int i = 0; i < closeMountainList.Count; i++) {
			closeMountainList [i].transform.position += new Vector3 (-(Time.deltaTime * speed * line.frequency * 0.4f), 0);
			if (closeMountainList[i].transform.position.x < -20.0f) {
				deleted.Add (i);
			}
			if (closeMountainList[i].transform.position.x >= 2.0f) {
				update = false;
			}
		}
		if (update == true) {
			initNewClose ();
		}
		foreach (int i in deleted) {
			GameObject killMe = closeMountainList [i];
			closeMountainList [i] = null;
			closeMountainList.Remove (closeMountainList[i]);
			Destroy (killMe);
		}
	}

	private void initNewClose() {
		closeMountain = new GameObject ("closeMountains");
		closeMountainSR = new SpriteRenderer ();

		line = FindObjectOfType<Line> ();

		closeMountainSR = closeMountain.AddComponent<SpriteRenderer> ();
		closeMountainSR.sprite = mountainCloseIMG;
		closeMountainSR.transform.localScale = new Vector3 (1.75f, 1.75f);
		// x = 24.3 sits 22.3 units past the threshold, close to the 22.4 gap between the initial
		// copies at 9.4 and -13; z = 6 keeps this layer at its own depth, apart from the clouds at
		// 3 and the far mountains at 7.
		closeMountain.transform.position = new Vector3 (24.3f, -1.0f, 6.0f);
		closeMountainList.Add (closeMountain);
	}

	/// <summary>
	/// Moves the far mountain layer and deletes sprites that leave the screen.
	/// </summary>
	private void farMountainIteration() {
		bool update = true;
		List<int> deleted = new List<int> ();
		for (int i = 0; i < farMountainList.Count; i++) {
			// Far mountains are the slowest layer, at 0.2 of the scaled speed.
			farMountainList [i].transform.position += new Vector3 (-(Time.deltaTime * speed * line.frequency * 0.2f), 0);
			if (farMountainList[i].transform.position.x < -20.0f) {
				deleted.Add (i);
			}
			if (farMountainList[i].transform.position.x >= 2.0f) {
				update = false;
			}
		}
		if (update == true) {
			initNewFar ();
		}
		foreach (int i in deleted) {
			GameObject killMe = farMountainList [i];
			farMountainList [i] = null;
			farMountainList.Remove (farMountainList[i]);
			Destroy (killMe);
		}
	}

	private void initNewFar() {
		farMountain = new GameObject ("farMountain");
		farMountainSR = new SpriteRenderer ();

		line = FindObjectOfType<Line> ();

		farMountainSR = farMountain.AddComponent<SpriteRenderer> ();
		farMountainSR.sprite = mountainFarIMG;
		farMountainSR.transform.localScale = new Vector3 (1.75f, 1.75f);
		// Same x and y as the close mountains but at z = 7, a separate depth from the close layer.
		farMountain.transform.position = new Vector3 (24.3f, -1.0f, 7.0f);
		farMountainList.Add (farMountain);
	}

	/// <summary>
	/// Initials the background layers to give the illusion of continuity.  Once the first sprite of the next pair
	/// crosses a certain point, a new pair is initialized to cover the gap until the first pair leaves the screen
	/// and is deleted through the Iteration functions.
	/// </summary>
	private void initialBackgrounds() {
		// The call order only decides creation order; each layer keeps its own depth through the z
		// of its position.
		initialClouds ();
		initialCloseMountains ();
		initialFarMountains ();
		initSky ();
	}

	private void initialClouds() {
		mountainClouds = new GameObject ("mountainClouds");
		mountainCloudsSR = new SpriteRenderer ();

		line = FindObjectOfType<Line> ();

		mountainCloudsSR = mountainClouds.AddComponent<SpriteRenderer> ();
		mountainCloudsSR.sprite = mountainCloudsIMG;
		mountainCloudsSR.transform.localScale = new Vector3 (1.75f, 1.75f);
		// The first copy starts exactly at x = 2, so as soon as it moves at all it drops below the
		// threshold and a third copy spawns at x = 17.
		mountainClouds.transform.position = new Vector3 (2.0f, 3.5f, 3.0f);
		mountainCloudsList.Add (mountainClouds);

		mountainClouds = new GameObject ("mountainClouds");
		mountainCloudsSR = new SpriteRenderer ();

		line = FindObjectOfType<Line> ();

		mountainCloudsSR = mountainClouds.AddComponent<SpriteRenderer> ();
		mountainCloudsSR.sprite = mountainCloudsIMG;
		mountainCloudsSR.transform.localScale = new Vector3 (1.75f, 1.75f);
		mountainClouds.transform.position = new Vector3 (-13.0f, 3.5f, 3.0f);
		mountainCloudsList.Add (mountainClouds);
	}

	private void initialCloseMountains() {
		closeMountain = new GameObject ("closeMountains");
		closeMountainSR = new SpriteRenderer ();

		line = FindObjectOfType<Line> ();

		closeMountainSR = closeMountain.AddComponent<SpriteRenderer> ();
		closeMountainSR.sprite = mountainCloseIMG;
		closeMountainSR.transform.localScale = new Vector3 (1.75f, 1.75f);
		// The mountain copies start at 9.4 and -13 and cover the view until the leading copy drops
		// below 2 and a replacement arrives at 24.3.
		closeMountain.transform.position = new Vector3 (9.4f, -1.0f, 6.0f);
		closeMountainList.Add (closeMountain);

		closeMountain = new GameObject ("closeMountains");
		closeMountainSR = new SpriteRenderer ();

		line = FindObjectOfType<Line> ();

		closeMountainSR = closeMountain.AddComponent<SpriteRenderer> ();
		closeMountainSR.sprite = mountainCloseIMG;
		closeMountainSR.transform.localScale = new Vector3 (1.75f, 1.75f);
		closeMountain.transform.position = new Vector3 (-13.0f, -1.0f, 6.0f);
		closeMountainList.Add (closeMountain);
	}

	/// <summary>
	/// Stop this instance.  Stops background layer movement.
	/// </summary>
	internal void Stop() {
		// Only movement and spawning stop; the existing sprites stay where they are.
		run = false;
	}

	private void initialFarMountains() {
		farMountain = new GameObject ("farMountains");
		farMountainSR = new SpriteRenderer ();

		line = FindObjectOfType<Line> ();

		farMountainSR = farMountain.AddComponent<SpriteRenderer> ();
		farMountainSR.sprite = mountainFarIMG;
		farMountainSR.transform.localScale = new Vector3 (1.75f, 1.75f);
		farMountain.transform.position = new Vector3 (9.4f, -1.0f, 7.0f);
		farMountainList.Add (farMountain);

		farMountain = new GameObject ("farMountains");
		farMountainSR = new SpriteRenderer ();

		line = FindObjectOfType<Line> ();

		farMountainSR = farMountain.AddComponent<SpriteRenderer> ();
		farMountainSR.sprite = mountainFarIMG;
		farMountainSR.transform.localScale = new Vector3 (1.75f, 1.75f);
		farMountain.transform.position = new Vector3 (-13.0f, -1.0f, 7.0f);
		farMountainList.Add (farMountain);
	}

	/// <summary>
	/// The sky gets a renderer but goes into no list, so the iteration methods never move or
	/// destroy it.
	/// </summary>
	private void initSky() {
		sky = new GameObject ("sky");
		skySR = new SpriteRenderer ();

		line = FindObjectOfType<Line> ();

		skySR = sky.AddComponent<SpriteRenderer> ();
		skySR.sprite = mountainSkyIMG;
		skySR.transform.localScale = new Vector3 (1.75f, 1.75f);
		// z = 10 is the largest depth of all the layers.
		sky.transform.position = new Vector3 (0.0f, 0.0f, 10.0f);
	}
}
