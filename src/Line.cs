using UnityEngine;
using System.Collections.Generic;

public class Line : MonoBehaviour {
	public float frequency;       //Line's frequency (eventual score meter)
	public float amplitude;       //Line's amplitude (how steep it is)
	public float accumulator;      //Position of line on screen (purely aesthetic)
	private List<Vector3> wave;          //Wave points
	private List<Vector2> triangulatorWave;
	public float Size;
	public float Speed;
	public double texMoveAccumulator { get; internal set; }
	public double Score { get; internal set; }

	private float maxSpeed;
	public float midTarget;
	
	//Variables for the line
	private GameObject line;

	//Variables for the sublines
	private GameObject subLine;
	private Mesh subLineMesh;             //Fill the small area under the line
	private MeshRenderer subLineRenderer;
	private Material subLineMaterial;
	private GameObject subLightHolder;    //Small lighting manager
	private Light subLight;       //Colours the small area under the line

	//This helps us to see the purple line and an editor. Otherwise there isn't much use for it.
	public LineRenderer lr;       //Our component used to display the Gizmo

	private Transform lt;

	private GameObject sun;        //Empty gameobject for the sunlight
	private Light sunlight;       //Our light
	
	//Our Input Controller Object
	private GameObject input;


	public float var;             //Variable for line stability
	public float dSpeedFreq;      //Variable to increment by
	public float dSpeedAmpl;      //Variable to increment by
	public Vector2 maxRangeFreq;   //Variable containing allowed accumulate range
	public Vector2 maxRangeAmpl;   //Variable containing allowed accumulate range

	private bool accumulate;

	void Awake() {
		//Initilize and set some needed variables.
		frequency = 1f;
		amplitude = 1f;
		accumulator = 0;
		Size = .5f;
		Speed = 5f;
		texMoveAccumulator = 0;

		Score = 0;

		maxSpeed = 12f;
		midTarget = 0.8f;

		dSpeedAmpl = 0.2f;
		dSpeedFreq = 0.1f;

		accumulate = true;

		//Allocating list memory
		wave = new List<Vector3>();
		triangulatorWave = new List<Vector2>();

		maxRangeAmpl = new Vector2(-4f,4f);
		maxRangeFreq = new Vector2(0.5f,4f);

		//Allocating gameobject memory
		//The Gameobject for the Line and all components.
		line = new GameObject("The Line");
		lr = line.AddComponent<LineRenderer>();

		//This block gives the line a branded colour.
		lr.SetColors(Color.white, Color.black);
		lr.SetWidth(Size, Size);
		//This allows us to declare the size of our points list, so as to... eliminate clipping, presumably.
		//The problem was, we were overloading point with too much to process, so it was cutting off. This
		//	declares our available spots to avoid clipping, and hurting performance.
		lr.SetVertexCount(1000);

		lr.useWorldSpace = false;

		Texture2D grassTex = Resources.Load<Texture2D>("Textures/grass");
		grassTex.wrapMode = TextureWrapMode.Repeat;
		lr.material.SetTexture ("_MainTex", grassTex);
		// The scale Update sets every frame replaces this starting value.
		lr.material.SetTextureScale("_MainTex", new Vector2(75*Speed, 1));
		lr.material.SetInt("_SrcBlend", 1);
		lr.material.SetInt("_DstBlend", 0);
		lr.material.SetInt("_ZWrite", 1);
		lr.material.EnableKeyword("_ALPHATEST_ON");
		lr.material.DisableKeyword("_ALPHABLEND_ON");
		lr.material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
		
		lt = line.transform;


		//The declaration for the Empty Gameobject holding the Sun and all components.
		sun = new GameObject("The Sun");

		//Declare some needed vectors to set the Sun's position.
		sun.transform.localPosition = new Vector3(-5f, 5f);
		sun.transform.localEulerAngles = new Vector3(0, 235);

		//Add our Light component, to the Gameobject.
		sunlight = sun.AddComponent<Light>();

		sunlight.type = LightType.Directional;

		//Declare Gameobject, componenets needed to display the subline. This includes the visual objects,
		//	as well as abilitiy to provide mesh.
		subLine = new GameObject("Under the Line");

		//Set the Empty Gameobject with specified components
		//	This includes the ability for the Gameobject to provide vectors of points.
		//	This allows us to provide the same vectors to draw the subline, as we do for the Line.
		subLineMesh = subLine.AddComponent<MeshFilter>().mesh;
		subLineRenderer = subLine.AddComponent<MeshRenderer>();

		//Grab texture from resources folder.
		Texture2D dirtTex = Resources.Load<Texture2D>("Textures/dirt");
		dirtTex.wrapMode = TextureWrapMode.Repeat;
		//Set the renderer to use our selected material.
		//Grab the material
		subLineRenderer.GetComponent<Renderer>().material.mainTexture = dirtTex;
		subLineRenderer.GetComponent<Renderer>().material.SetTextureScale ("_MainTex", new Vector2(.125f,.125f));
		//Clipping problem, move the wave to center. Clipping was breaking the underline. This fixes it.
		subLine.transform.localPosition = this.transform.localPosition;

		subLightHolder = new GameObject("Under the Light");
		subLight = subLightHolder.AddComponent<Light>();
		
		subLight.type = LightType.Directional;

		subLightHolder.transform.eulerAngles = new Vector3 (50f, -30f);

		//This must follow after any Light component
		//Declare our input controller
		input = new GameObject("Controls");

		//Add our ProcessInput Component, which will handle input that in turn will modify our Line.
		input.AddComponent<ProcessInput>();

		//Adjust camera to be 16:9, our target aspectRatio. Keeps our 360-defining width throughout all resolutions
		float targetAspect = 16.0f / 9.0f;

		// determine the game window's current aspect ratio
		float windowaspect = (float)Screen.width / (float)Screen.height;

		// current viewport height should be scaled by this amount
		float scaleheight = windowaspect / targetAspect;

		// obtain camera component so we can modify its viewport
		Camera camera = Camera.main;

		// if scaled height is less than current height, add letterbox
		if (scaleheight < 1.0f)
		{  
			Rect rect = camera.rect;
			
			rect.width = 1.0f;
			rect.height = scaleheight;
			rect.x = 0;
			rect.y = (1.0f - scaleheight) / 2.0f;
			
			camera.rect = rect;
		}
		else // add pillarbox
		{
			// Example: a 21:9 window gives scaleheight about 1.31, so the viewport is about 76%
			// wide and centred.
			float scalewidth = 1.0f / scaleheight;
			
			Rect rect = camera.rect;
			
			rect.width = scalewidth;
			rect.height = 1.0f;
			rect.x = (1.0f - scalewidth) / 2.0f;
			rect.y = 0;
			
			camera.rect = rect;

		}

	}

	void Update() {
		//Clear our list every frame of iteration
		wave.Clear();
		triangulatorWave.Clear ();
		//Probably a better way to do this, but this makes the line move as expected/not to scale.
		for(int i = -250; i < 750; i++) {
			//Crazy equation to set waves to each x
			float x = frequency * ((float)i/100) * Speed;
			// Sample i runs from -250 to 749, so 1000 points match the vertex count set in Awake;
			// changing the loop range without changing SetVertexCount leaves stale or missing
			// points.
			float y = amplitude * Mathf.Sin(accumulator+((float)i * Speed/100));
			Vector3 siney = new Vector3(x, y, 0);
			wave.Add(siney);	

				// Only points near the crest, trough or the +/-midTarget bands go into the fill
				// outline, which keeps the polygon handed to Triangulator small; the band widths
				// scale with amplitude/Speed/5.
				if(y > (1-0.001)*(amplitude/Speed/5f) || y < (-1+0.001)*(amplitude/Speed/5f) 
				    || (y > (midTarget-0.01*(amplitude/Speed/5f))*(amplitude/Speed/5f) && y < (midTarget+0.01*(amplitude/Speed/5f))*(amplitude/Speed/5f))
				    || (y > (-midTarget-0.01*(amplitude/Speed/5f))*(amplitude/Speed/5f) && y < (-midTarget+0.01*(amplitude/Speed/5f))*(amplitude/Speed/5f)))
					{
					Vector2 triangulatorSiney = new Vector2(x, y);
					triangulatorWave.Add(triangulatorSiney);
					}
			
		}

		//Let the LineRenderer component define the points and the looks of the line.
		lr.SetPositions(wave.ToArray());
		lr.SetWidth(Size, Size);

		//Move Gameobject to center of camera, eliminates clipping.
		lt.localPosition = new Vector3(-5f, 0f);

		lr.material.SetTextureScale ("_MainTex", new Vector2 (10 * Speed, 1));
		lr.material.SetTextureOffset ("_MainTex", new Vector2 ((float)texMoveAccumulator, 0));
		
		
		//Drawing the subline.
		//Stop subline from being drawn if the amplitude is marked at a 0.
		if(amplitude != 0) {
		//Add functionality for the subline that allows it to remain under the two lower
		//	extremes. That being add two points such that it sets anchor down the there.
		//Also, two extra points to draw a bounding box. This allows it to encapsulate all necessary parts.
		//	NOTE: This will obviously look weird, when compared to the line itself.
		triangulatorWave.Add(new Vector2(triangulatorWave[triangulatorWave.Count-1].x, -10f));
		// Two points at y = -10 under the last and first kept points close the outline into a
		// polygon under the wave; this indexing requires at least one point to pass the band test
		// above.
		triangulatorWave.Add(new Vector2(triangulatorWave[0].x, -10f));
		// Repeating the first point closes the ring, and the reverse that follows flips the
		// winding before triangulation.
		triangulatorWave.Add(triangulatorWave[0]);
		triangulatorWave.Reverse();
		
		Vector2[] triangulatorVectors = triangulatorWave.ToArray();
		
		Triangulator triangles = new Triangulator(triangulatorVectors);
		int[] triangulated = triangles.Triangulate();
		
		List<Vector3> triList = new List<Vector3>();
		
		foreach (Vector2 item in triangulatorVectors)
		{
			// z = 1 puts the fill just behind the line, which is drawn at z = 0.
			triList.Add(new Vector3(item.x, item.y, 1));
			
		}
		
		int index;
		// Swapping the first and third index of each triangle reverses its facing so the fill
		// faces the camera after the earlier Reverse.
		for (int i = 0; i < triangulated.Length / 3; i++)
		{
			index = triangulated[i * 3 + 0];
			triangulated[i * 3 + 0] = triangulated[i * 3 + 2];
			triangulated[i * 3 + 2] = index;
			
		}
		
		List<Vector2> uvList = new List<Vector2>();
		
		foreach (Vector2 item in triangulatorVectors)
		{
			// UVs are the raw x/y positions, so the dirt texture tiles in world units and the
			// texture scale set below controls its size.
			uvList.Add(new Vector2 (item.x, item.y));
		}
		
		subLineMesh.Clear();
		subLineMesh.SetVertices(triList);
		subLineMesh.SetTriangles(triangulated, 0);
		subLineMesh.SetUVs(0, uvList);
		subLineMesh.RecalculateNormals();
		//Clipping issues, recalculate the bounds of our Mesh.
		subLineMesh.RecalculateBounds();
			
		}
		
		//Set the billboard properties such that the subline is visually appealing.
		//	Based on the change to our frequency, set the Texture size of the subline.
		//	Basically, without this, we had a stretching issue.
		subLineRenderer.GetComponent<Renderer>().material.SetTextureScale ("_MainTex", new Vector2(1/frequency/4,.25f));
		subLineRenderer.GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2((float)texMoveAccumulator/4, 0));

		//Move accumulator forward, setting next spot to the beginning of the wave set.
		if(accumulate) {
			// Dividing by frequency keeps the scroll rate steady in screen terms, because a higher
			// frequency stretches x by the same factor.
			accumulator += Time.deltaTime * Speed/frequency;
			// Score grows with the square of Speed: at Speed 5 it gains about 139 per second, at
			// Speed 12 about 800.
			Score += Time.deltaTime * 50f / 9f * Speed * Speed;
			texMoveAccumulator += Time.deltaTime * Speed/frequency;
			//Speed up as the line moves along, up to the maximum speed.
			if(texMoveAccumulator > (Speed - 4f) * 20f * Mathf.Deg2Rad * 360f && Speed < maxSpeed) {
				Speed++;
			}
		}

	}

	public Vector3 CurPt() {
		if (wave.Count == 0)
			return new Vector3 ();
		// Index 250 is the sample for i = 0, where x = 0, the point under the player's column.
		return wave [250];
	}

	//Both functions mirror the affects of changes on frequency/amplitude.
	public void AddFreq(float mod) {
		frequency += mod * dSpeedFreq;
		
		// Frequency stays within maxRangeFreq (0.5 to 4 by default), so it never reaches zero and
		// the divisions by frequency stay valid.
		frequency = Mathf.Clamp(frequency, maxRangeFreq[0], maxRangeFreq[1]);

	}
	
	public void AddAmpl(float mod) {
		amplitude += mod * dSpeedAmpl;
		
		// Amplitude may go negative, which flips the wave; the range is -4 to 4 by default.
		amplitude = Mathf.Clamp(amplitude, maxRangeAmpl[0], maxRangeAmpl[1]);

	}

	internal void Stop() {
		// After Stop the wave is still drawn each frame, but scrolling, score and speed-up freeze.
		accumulate = false;
	}
}
