/*
 * Shows the startup logo, sets a 16:9 letterboxed or pillarboxed camera viewport, then moves to
 * scene 1. In the default mode the logo sprite fades in over about a second while a chime plays,
 * holds for one second, then fades out, and the scene changes; R restarts the fade. In the fancy
 * mode the logo is a textured mesh rebuilt each frame. For 0.48 s its outline is a jittering
 * polygon of random widths, then a fixed strip, each triangulated by Triangulator with UVs equal
 * to the vertex positions.
 */
using UnityEngine;

using System.Collections.Generic;

public class Splash : MonoBehaviour
{
    private GameObject splash;
    //fading
    private Sprite logoFade;
    private SpriteRenderer logoRendFade;
    //regular
    private Texture logo;
    private Mesh logoMesh;
    private MeshRenderer logoRend;

    /// <summary>
    /// Selects the mesh mode; both Start and Update branch on it.
    /// </summary>
    private bool fancy;
    //fading
    private float accumulator;
    //audio
    private AudioClip chime;
    private AudioSource radio;
    /// <summary>
    /// Seconds of jitter left in fancy mode; R sets it back to 0.48.
    /// </summary>
    private float staticTimer;

    // Use this for initialization
    void Start()
    {
        splash = new GameObject("Splash Screen");
        if (!fancy)
        {
            logoFade = Resources.Load<Sprite>(@"Sprites/Beltedex");
            logoRendFade = splash.AddComponent<SpriteRenderer>();
            logoRendFade.sprite = logoFade;
            logoRendFade.color = new Color(1, 1, 1, 0);

            splash.transform.localScale = new Vector3(0.4f, 0.4f);
        }
        else
        {
            logo = Resources.Load<Texture>(@"Sprites/Beltedex");
            logoRend = splash.AddComponent<MeshRenderer>();
            logoRend.material.mainTexture = logo;
            logoMesh = splash.AddComponent<MeshFilter>().mesh;
            logoRend.material.shader = Shader.Find("Unlit/Texture");
            // Texture scale and offset map the mesh's position-valued UVs into texture space, e.g.
            // u = 0.085 x + 0.5.
            logoRend.material.SetTextureScale("_MainTex", new Vector2(0.085f, 0.255f));
            logoRend.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.5f));
            staticTimer = 0.48f;
        }
        // Background grey of 51/256, about 0.2.
        float c = 51f / 256;
        Camera.main.backgroundColor = new Color(c, c, c);
        
        accumulator = 0;
        //init audio
        radio = splash.AddComponent<AudioSource>();
        chime = Resources.Load<AudioClip>(@"Sounds/startup");
        radio.clip = chime;

        // Example: a 4:3 window gives scaleHeight 0.75, so the viewport is full width and 0.75
        // tall, starting 0.125 up. A 2:1 window gives scaleHeight 1.125, so the width is about
        // 0.889, centred at x about 0.056.
        float targetAspect = 16.0f / 9.0f;
        float windowAspect = (float)Screen.width / (float)Screen.height;
        float scaleHeight = windowAspect / targetAspect;
        Camera camera = Camera.main;
        if (scaleHeight < 1.0f)
        {
            Rect rect = camera.rect;
            rect.width = 1.0f;
            rect.height = scaleHeight;
            rect.x = 0;
            rect.y = (1.0f - scaleHeight) / 2.0f;
            camera.rect = rect;
        }
        else // add pillarbox
        {
            float scaleWidth = 1.0f / scaleHeight;

            Rect rect = camera.rect;
            rect.width = scaleWidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scaleWidth) / 2.0f;
            rect.y = 0;
            camera.rect = rect;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!fancy)
        {
            if (Input.GetKeyDown("r"))
            {
                logoRendFade.color = new Color(1, 1, 1, 0);
                accumulator = 0;
            }

            // Fade-in runs only while accumulator is still 0, and alpha rises by deltaTime, so it
            // takes about a second. The chime starts on a frame where alpha is exactly 0: the
            // first fade frame, or the frame after R.
            if (logoRendFade.color.a < 1 && accumulator == 0)//fades in
            {
                if (logoRendFade.color.a == 0) radio.Play();
                logoRendFade.color += new Color(0, 0, 0, Time.deltaTime);
            }
            else
            {
                // Once alpha reaches 1, accumulator counts the one-second hold; alpha then drops
                // by deltaTime per frame, and at 0 or below scene 1 loads.
                if (accumulator < 1)
                {
                    accumulator += Time.deltaTime;
                }
                else
                {
                    if (logoRendFade.color.a > 0)//fades out
                    {
                        logoRendFade.color += new Color(0, 0, 0, -Time.deltaTime);
                    }
                    else
                    {
                        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
                    }
                }
            }
        }
        else//fancy version
        {
            if (Input.GetKeyDown("r"))
            {
                staticTimer = 0.48f;
            }
            List<Vector2> verts = new List<Vector2>();
            List<Vector3> verts3 = new List<Vector3>();
            if (staticTimer > 0)
            {
                List<float> sort = new List<float>();
                System.Random rnd = new System.Random();

                float i = -2;
                for (; i < 2; i += 0.2f)
                {
                    // Each left-edge x is a random integer in [-6k, 6k), where k is the remaining
                    // milliseconds, e.g. 480 ms gives [-2880, 2880), so the jitter narrows as the
                    // timer runs down.
                    float x = rnd.Next((int)(staticTimer * 1000) * 12) - ((int)(staticTimer * 1000) * 6);

                    sort.Add(x);
                    verts.Add(new Vector2(x, i));
                    verts3.Add(new Vector3(x, i));
                }
                // The right edge walks back down with the same x values in reverse, shifted 12 to
                // the right, so each row is 12 wide and the outline stays one closed loop, up the
                // left side and down the right.
                sort.Reverse();
                // After the loop i has passed 2, so stepping back once puts the right edge on the
                // last left-side row.
                i -= 0.2f;
                for (; i >= -2; i -= 0.2f)
                {
                    float x = sort[0];
                    sort.RemoveAt(0);
                    verts.Add(new Vector2(x + 12, i));
                    verts3.Add(new Vector3(x + 12, i));
                }
                staticTimer -= Time.deltaTime;
            }
            else
            {
                // After the jitter ends, a fixed outline spans x -12 to 12 and y -4 to about 4,
                // with vertices every 0.4 on both sides.
                float i = -4;
                for (; i < 4; i += 0.4f)
                {
                    verts.Add(new Vector2(-12, i));
                    verts3.Add(new Vector3(-12, i));
                }
                i -= 0.4f;
                for (; i >= -4; i -= 0.4f)
                {
                    verts.Add(new Vector2(12, i));
                    verts3.Add(new Vector3(12, i));
                }
            }
            Triangulator tri = new Triangulator(verts.ToArray());
            int[] tris = tri.Triangulate();

            // UVs copy the vertex positions; the texture scale and offset set in Start map them
            // into the texture.
            List<Vector2> uvs = new List<Vector2>();
            foreach (Vector2 v in verts)
            {
                uvs.Add(new Vector2(v.x, v.y));
            }

            logoMesh.Clear();
            logoMesh.SetVertices(verts3);
            logoMesh.SetTriangles(tris, 0);
            logoMesh.SetUVs(0, uvs);
            logoMesh.RecalculateNormals();
            logoMesh.RecalculateBounds();
        }
    }
}
