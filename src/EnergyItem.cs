using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Energy item.
/// responsible for crafting and moving the energy tokens along with 
/// collision with player aka scored thing.
/// </summary>
public class EnergyItem : MonoBehaviour { 
	
	public int score;
	private float speed;
	private float timeAccumulator;
	private float interval;
	private System.Random rnd;

	public List<GameObject> energyList;
	public SpriteRenderer sr;

	private Transform st;
	private Sprite energySprite;
	private Line line;
	private Player player;
	private AudioClip sound;
	private AudioSource audioPlayer;

	// Use this for initialization
	void Start () {
		score = 0;
		speed = 0;
		energyList = new List<GameObject>();
		energySprite = Resources.Load<Sprite>("Sprites/energyToken");
		player = FindObjectOfType<Player>();
		// This is a float that dictates the distance between energy particles.
		interval = 1;
		// The seed is the whole seconds since the game started, so runs that begin in the same
		// second get the same spacing sequence.
		rnd = new System.Random ((int)Time.time);
		line = FindObjectOfType<Line> ();
		Camera cam = Camera.main;
		sound = Resources.Load<AudioClip> ("Sounds/Pickup_Coin");
		audioPlayer = cam.gameObject.AddComponent<AudioSource> ();
		audioPlayer.clip = sound;
		audioPlayer.loop = false;
	}
	
	// Update is called once per frame
	void Update () {
		timeAccumulator += Time.deltaTime * speed;
		// We accumulate time as our multiplier decreases to ensure we keep a correct and consistant distance
		// between each energy particle.
		if (timeAccumulator > speed * interval) {
			timeAccumulator -= speed * interval;
			// Changes the frequency of the tokens
			int num = rnd.Next(1, 100);
			num -= 50; // Changes range to -50-50.
			float tmpinterval = (float)num/50;
			tmpinterval++; // changes range to 0-2
			tmpinterval = Mathf.Sqrt(tmpinterval); // More redistributed random spacing.
			interval = 0.5f + tmpinterval; // Ensures minimum spacing of 0.5
			InitEnergySpawn ();
		}


		// speed is read after the spawn check. On the first frame it is still 0, so the
		// accumulator stays 0 and nothing spawns.
		speed = line.Speed;
		// Energy List iterator.
		for (int i = 0; i < energyList.Count; i++) {
			// Delete outside of view energy items.
			if (energyList[i].transform.localPosition.x < -10) {
				Destroy (energyList[i]);
				energyList.RemoveAt(i);
				// The list shifts left after RemoveAt, so i is stepped back to avoid skipping the
				// next token.
				i--;
			} else {
				energyList[i].transform.position += new Vector3(-(Time.deltaTime * speed), 0);
				// If energy collides with player.
				if (player.Collide(energyList[i].transform)) {
					// Device is wasted without sound.
					audioPlayer.Play();
					Destroy(energyList[i]);
					energyList.RemoveAt(i);
					i--;
					// Increase score
					player.ScoreEnergy();
				}
			}
		}
	}

	/// <summary>
	/// Spawns the energy.
	/// Creates the physical game object from the code.
	/// calculates placement.
	/// </summary>
	private void InitEnergySpawn() {
		// The height comes from UnityEngine.Random, not rnd, so the seed above fixes only the
		// spacing.
		Vector3 pos = new Vector3 (10, Random.Range (-4f, 4f));
		Vector3 scale = new Vector3 (0.5f,0.5f);
		GameObject a = new GameObject ("Energy");
		sr = a.AddComponent<SpriteRenderer> ();
		sr.sprite = energySprite;
		a.transform.localPosition = pos;
		a.transform.localScale = scale;
		energyList.Add (a);
	}

	/// <summary>
	/// Kill this instance.
	/// Deletes all energy items in game.
	/// </summary>
	internal void Kill() {
		foreach (GameObject item in energyList) {
			Destroy (item);
		}
		energyList.Clear ();
		// At constant speed the spawn threshold is reached after about interval seconds, so 10000
		// effectively halts spawning without changing speed.
		interval = 10000;
	}
}
