using UnityEngine;
using System.Collections.Generic;

public class PainItem : MonoBehaviour {

	public int score;
	private float speed;
	private float timeAccumulator;		//FOR TRAP SPAWNING
	private float interval;		//FOR TRAP SPAWNING
	private System.Random rnd;	//FOR SPAWN TIMING

	public List<GameObject> painList;

	//Components for each box
	public SpriteRenderer sr;		//SpriteRenderer for the latest trap
	private Transform st;

	//Variables for images and main objects
	private Sprite painSprite;
	private Line line;
	private Player player;

	private AudioClip sound;
	private AudioSource audioPlayer;

	void Start () {
		score = 0;

		speed = 0f;	//Used for trap movement

		painList = new List<GameObject>();

		painSprite = Resources.Load <Sprite>("Sprites/Trap");

		player = FindObjectOfType<Player>();
		
		interval = 1f;	//Used as spawn interval for traps

		// The seed is the whole seconds since startup plus one, so it is never zero.
		rnd = new System.Random(((int)Time.time)+1);	//Generates random timing for traps
		line = FindObjectOfType<Line>();

		Camera camera = Camera.main;
		sound = Resources.Load<AudioClip>("Sounds/Hurt");

		audioPlayer = camera.gameObject.AddComponent<AudioSource>();
		audioPlayer.clip = sound;
		audioPlayer.loop = false;

	}

	void Update () {

		//Accumulates spawn time for traps
		timeAccumulator += Time.deltaTime * speed;

		//Once time line is greater than spawn point, generate new trap
		if(timeAccumulator > speed*interval) {
			timeAccumulator = timeAccumulator - speed*interval;
			// Next(1,100) returns 1 to 99, so rand2 ends up between about 0.14 and 1.41 and the
			// gap between traps is 0.64 to 1.91.
			int rand = rnd.Next(1, 100);	
			rand = rand-50;
			float rand2 = rand/50f;
			rand2 = rand2 +1;
			rand2 = Mathf.Sqrt(rand2);

			interval = 0.5f + rand2;

			PainSpawn();
		}

		// The speed is read after the spawn check, so the first frame, when speed is still 0, does
		// nothing.
		speed = line.Speed;

		for(int i = 0; i < painList.Count; i++) {
			// Traps that have passed x = -10 are removed; i-- keeps the loop from skipping the
			// next item after RemoveAt.
			if(painList[i].transform.localPosition.x < -10) {
				Destroy(painList[i]);
				painList.RemoveAt (i);
				i--;
			}else {
				// Traps move at Speed units per second, the same speed the wave scrolls at.
				painList[i].transform.position += new Vector3(-(Time.deltaTime*speed), 0);
				painList[i].transform.localEulerAngles += new Vector3 (0, 0, Time.deltaTime * speed * 100);
				if(player.Collide (painList[i].transform)) {
					audioPlayer.Play();
					Destroy(painList[i]);
					painList.RemoveAt(i);
					i--;
					player.HitPain();
				}
			}
		}
	}

	private void PainSpawn() {
		Vector3 pos = new Vector3(10, UnityEngine.Random.Range (-4f, 4f));
		Vector3 scale = new Vector3(1f, 1f);
			
		GameObject obj = new GameObject("Pain");

		sr = obj.AddComponent <SpriteRenderer> ();
		sr.sprite = painSprite;

		sr.transform.localPosition = pos;
		sr.transform.localScale = scale;

		painList.Add (obj);
	}

	internal void Kill() {
		foreach (GameObject item in painList)
			Destroy (item);
		painList.Clear ();
		// A large interval pushes the next spawn far into the future after Kill.
		interval = 10000;
	}
}
