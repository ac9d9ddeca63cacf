/*
 * Each frame feeds the Horizontal and Vertical input axes to the Line as frequency and amplitude
 * changes, and runs a quit button that reacts to hover and click. Start creates the button and
 * turns its world bounds into a screen rectangle once. Update compares the mouse against that
 * rectangle, swaps the sprite, and loads scene 1 on a left click. Player's Die destroys both this
 * component and exitBtn.
 */
using UnityEngine;

public class ProcessInput : MonoBehaviour
{
    Line line;

    /// <summary>
    /// Public so Player can destroy the button along with this component.
    /// </summary>
    public GameObject exitBtn;
    Sprite exitBtnActive;
    Sprite exitBtnInactive;
    SpriteRenderer exitRend;
    //screen
    Vector3 exitEnd;
    Vector3 exitStart;

    public GameObject upBtn;
    Sprite upBtnImg;
    SpriteRenderer upBtnRend;
    //screen
    Vector3 upEnd;
    Vector3 upStart;

    public GameObject downBtn;
    Sprite downBtnImg;
    SpriteRenderer downBtnRend;
    //screen
    Vector3 downEnd;
    Vector3 downStart;

    public GameObject leftBtn;
    Sprite leftBtnImg;
    SpriteRenderer leftBtnRend;
    //screen
    Vector3 leftEnd;
    Vector3 leftStart;

    public GameObject rightBtn;
    Sprite rightBtnImg;
    SpriteRenderer rightBtnRend;
    //screen
    Vector3 rightEnd;
    Vector3 rightStart;

    // Use this for initialization
    void Start()
    {
        line = FindObjectOfType<Line>();

        exitBtn = new GameObject("The Exit Button");
        exitBtnActive = Resources.Load<Sprite>(@"Menu/Menu_Quit");
        exitBtnInactive = Resources.Load<Sprite>(@"Menu/Menu_Quit_Inactive");
        exitRend = exitBtn.AddComponent<SpriteRenderer>();
        exitRend.sprite = exitBtnInactive;
        exitBtn.transform.localPosition = new Vector3(8, 4.5f, 5);
        exitBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1);
        //get screen position
        exitStart = Camera.main.WorldToScreenPoint(new Vector3(exitRend.bounds.min.x, exitRend.bounds.min.y, exitRend.bounds.min.z));
        exitEnd = Camera.main.WorldToScreenPoint(new Vector3(exitRend.bounds.max.x, exitRend.bounds.max.y, exitRend.bounds.min.z));
    }

    // Update is called once per frame
    void Update()
    {
        float x = Input.GetAxis("Horizontal");
        float y = Input.GetAxis("Vertical");

        // Axis values are passed every frame, including 0 when no key is held.
        line.AddFreq(x);
        line.AddAmpl(y);

        //exit button
        Vector3 mPos = Input.mousePosition;
        // Comparisons are strict, so a mouse exactly on an edge counts as outside.
        if (mPos.x > exitStart.x && mPos.x < exitEnd.x && mPos.y > exitStart.y && mPos.y < exitEnd.y)
        {
            exitRend.sprite = exitBtnActive;
            if (Input.GetMouseButtonDown(0))
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(1);
            }
        }
        else
        {            
            exitRend.sprite = exitBtnInactive;
        }
    }
}
