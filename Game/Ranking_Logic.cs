/*
 * Runs the ranking screen. Start parses the player's rank and the comma-separated score list from
 * BlackBox, spawns one Board_Script page per scoreList_View_Limit scores side by side under
 * theMovingBoard, adds one navigation dot per page and focuses the player's page. Each FixedUpdate
 * raycasts the pointer: dot taps and horizontal flicks of the touch panel change focusrange,
 * vertical drags scroll the board between y 0 and 550, and the X button clicks through to the
 * store scene. MoveBoard eases x toward the focused page; focusrange is the one-based page number
 * these steps share.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class Ranking_Logic : MonoBehaviour
{
    /// <summary>
    /// Scores per page; passed to each board as showlimit and used for the page counts and the
    /// range label.
    /// </summary>
    public int scoreList_View_Limit;
    public float touchpanel_sensitive;
    public float Board_X_Speed;
    public float Board_Velocity;
    public BlackBox importblackbox;
    public AudioClip click0;
    int myranking;
    long mytopscore;
    public TextMesh myrank_text;
    public TextMesh myTopScore_text;
    public Transform Xbutton;
    public GameObject Nav_Circle_Button;
    public GameObject Gen_Circle_Button_Folder;
    public Material Nav_Circle_Hit_Material;
    public Material Nav_Circle_NoHit_Material;
    GameObject[] genNavCircleButton;
    int numofcirclebutton;
    int focusrange;
    public GameObject theBoard;
    public Transform theMovingBoard;
    public Transform touchpanel;
    public Vector3 touchpanel_oripos;
    public TextMesh rankingrange_text;
    Vector3 touchpos;
    bool itmovesYdir;
    int scorelenth;
    float rawpages;
    int pages;
    float boardWideSpace;
    /// <summary>
    /// Page that MoveBoard last targeted; targetx is recomputed only when focusrange differs from
    /// it.
    /// </summary>
    int curFocusRange;
    float targetx;
    float boardXspacer;
    float firsttouchpoint;
    /// <summary>
    /// Set on the first frame of a drag so firsttouchpoint starts at the touch point instead of an
    /// old value.
    /// </summary>
    bool slidermovecheckonce;
    RaycastHit touched;
    Ray ray;
    bool buttonisready;
    public Ranking_Logic()
    {
        this.scoreList_View_Limit = 100;
        this.touchpanel_sensitive = 10.0f;
        this.Board_X_Speed = 0.5f;
        this.myranking = 1;
        this.mytopscore = 100;
        this.scorelenth = 5;
        this.boardXspacer = 50;
        this.buttonisready = true;
    }
    public virtual void Start()
    {
        // Integer half of the screen width, so boards are width/4 + width/2 apart: 1280 px gives
        // 320 + 640 = 960.
        boardXspacer = Screen.width / 2;
        touchpanel_oripos = touchpanel.position;
        // Order matters: MakeRankingBoard sets numofcirclebutton and myranking,
        // SetNaviCircleButton uses them to set focusrange, and the range label reads focusrange.
        MakeRankingBoard();
        SetNaviCircleButton();
        RankingRangeTextAutoDisplay();
        // The board starts on page 1, so MoveBoard slides it to the player's page on the first
        // frame.
        curFocusRange = 1;
    }
    public virtual void FixedUpdate()
    {
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        touchpos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Physics.Raycast(ray, out touched, 50.0f))
        {
            // Dots are checked only while the button is held and the hit is not the touch panel.
            if (Input.GetMouseButton(0) && touched.transform != touchpanel)
            {
                CircleButtonRunTimeAction();
            }
            TouchPanelRunTiimeCtrl();
            // The hit counts as the X button when its world position equals Xbutton's;
            // buttonisready stops a held press from starting the coroutine again.
            if (touched.transform.position == Xbutton.position & Input.GetMouseButton(0) && buttonisready == true)
            {
                StartCoroutine_Auto(ButtonDely(Xbutton, click0, 0.5f));
            }
        }
        if (!Input.GetMouseButton(0) && buttonisready == false)
        {
            buttonisready = true;
        }
        MoveBoard();
    }
    public virtual void MakeRankingBoard()
    {
        // "out" means no listed rank: the label shows 500+, and myranking and mytopscore keep
        // their constructor values.
        if (BlackBox.curMyWorldRank == "out")
        {
            myrank_text.text = "500+";
        }
        else
        {
            myranking = int.Parse(BlackBox.curMyWorldRank);
            myrank_text.text = string.Empty + myranking;
        }
        UnityScript.Lang.Array s_array = BlackBox.curRankScoreData.Split(',');
        // The last split field is not counted, as when the data ends with a comma: "10,9,8," gives
        // four fields and three scores.
        scorelenth = s_array.length - 1;
        rawpages = (float)scorelenth / scoreList_View_Limit;
        pages = (int)rawpages;
        // Rounds the page count up: 250 scores over 100 gives 2.5, truncated to 2 and raised to 3;
        // exactly 200 stays at 2.
        if (!(rawpages <= pages))
        {
            pages++;
        }
        numofcirclebutton = pages;
        GameObject gen = null;
        Vector3 board_pos = default(Vector3);
        board_pos = theBoard.transform.position;
        boardWideSpace = Screen.width / 4 + boardXspacer;
        int j = 0;
        for (j = 0; j <= numofcirclebutton - 1; j++)
        {
            gen = (GameObject)UnityEngine.Object.Instantiate(theBoard, board_pos, theBoard.transform.rotation);
            gen.transform.parent = theMovingBoard;
            Board_Script gb = gen.GetComponent<Board_Script>();
            // Zero-based here; Board_Script's Start adds one before computing its range.
            gb.board_num = j;
            gb.showlimit = scoreList_View_Limit;
            gb.scoreLenth = scorelenth;
            board_pos.x += boardWideSpace;
        }
        if (myrank_text.text != "500+")
        {
            // The player's own row is at index rank-1 of the score list (rank 1 is the first field).
            mytopscore = long.Parse((String)(s_array[myranking - 1]));
        }
        myTopScore_text.text = string.Empty + mytopscore;
    }
    public virtual void TouchPanelRunTiimeCtrl()
    {
        // While held, the panel follows the pointer and the board scrolls by the pointer's y
        // change since the previous step.
        if (touched.transform.position == touchpanel.position & Input.GetMouseButton(0))
        {
            touchpanel.position = new Vector3(touchpos.x, touchpos.y, touchpanel_oripos.z);
            if (slidermovecheckonce == false)
            {
                firsttouchpoint = touchpos.y;
                slidermovecheckonce = true;
            }
            // Scrolling runs only while y is inside 0–550, so one step can overshoot and the
            // release branch snaps it back. Moving from y 10 to 12 translates by (10 − 12) × −1 =
            // +2.
            if (!(theMovingBoard.position.y < 0))
            {
                if (!(theMovingBoard.position.y > 550))
                {
                    theMovingBoard.transform.Translate(0, (firsttouchpoint - touchpos.y) * -1, 0);
                }
            }
            firsttouchpoint = touchpos.y;
        }
        else
        {
            // The panel is put back at its original position below, so this release branch runs
            // once per drag.
            if (touchpanel.position != touchpanel_oripos)
            {
                slidermovecheckonce = false;
                if (!(theMovingBoard.position.y >= 0))
                {
                    Vector3 boardPos = theMovingBoard.position;
                    boardPos.y = 0;
                    theMovingBoard.position = boardPos;
                }
                if (!(theMovingBoard.position.y <= 550))
                {
                    Vector3 boardPos = theMovingBoard.position;
                    boardPos.y = 550;
                    theMovingBoard.position = boardPos;
                }
                // A release far enough up or down counts as vertical and blocks page changes: with
                // sensitivity 10 and original y 0 the bounds are −15 and +15.
                if (touchpanel.position.y < (touchpanel_sensitive - touchpanel_oripos.y) * -1.5f || !(touchpanel.position.y <= (touchpanel_sensitive + touchpanel_oripos.y) * 1.5f))
                {
                    itmovesYdir = true;
                }
                else
                {
                    itmovesYdir = false;
                }
                // A release left of −sensitivity moves to the next page and one right of
                // +sensitivity to the previous, kept within 1 and the page count.
                if (!(touchpanel.position.x >= touchpanel_sensitive * -1))
                {
                    if (!itmovesYdir)
                    {
                        if (focusrange < numofcirclebutton)
                        {
                            genNavCircleButton[focusrange - 1].renderer.material = Nav_Circle_NoHit_Material;
                            focusrange++;
                            genNavCircleButton[focusrange - 1].renderer.material = Nav_Circle_Hit_Material;
                        }
                    }
                }
                else
                {
                    if (!(touchpanel.position.x <= touchpanel_sensitive))
                    {
                        if (!itmovesYdir)
                        {
                            if (focusrange > 1)
                            {
                                genNavCircleButton[focusrange - 1].renderer.material = Nav_Circle_NoHit_Material;
                                focusrange--;
                                genNavCircleButton[focusrange - 1].renderer.material = Nav_Circle_Hit_Material;
                            }
                        }
                    }
                }
                touchpanel.position = touchpanel_oripos;
            }
        }
        // itmovesYdir keeps its value until the next release, so after a vertical release the
        // label waits for a later release to clear it.
        if (!itmovesYdir)
        {
            RankingRangeTextAutoDisplay();
        }
    }
    public virtual void RankingRangeTextAutoDisplay()
    {
        // focusrange 3 with 100 per page shows "200-300".
        int endrange = focusrange * scoreList_View_Limit;
        int startrange = endrange - scoreList_View_Limit;
        rankingrange_text.text = startrange + "-" + endrange;
    }
    public virtual void SetNaviCircleButton()
    {
        Vector3 circle_pos = default(Vector3);
        float circleSpace = 10.0f;
        GameObject gen = null;
        circle_pos = new Vector3(Nav_Circle_Button.transform.position.x + circleSpace, Nav_Circle_Button.transform.position.y, Nav_Circle_Button.transform.position.z);
        // Dot 0 is the template itself, so the array has room for it even when no scores give no
        // pages.
        genNavCircleButton = new GameObject[Mathf.Max(numofcirclebutton, 1)];
        Nav_Circle_Button.transform.parent = this.Gen_Circle_Button_Folder.transform;
        genNavCircleButton[0] = Nav_Circle_Button;
        int circlenum = 0;
        for (circlenum = 1; circlenum <= numofcirclebutton - 1; circlenum++)
        {
            gen = (GameObject)UnityEngine.Object.Instantiate(Nav_Circle_Button, circle_pos, Nav_Circle_Button.transform.rotation);
            genNavCircleButton[circlenum] = gen;
            gen.transform.parent = Gen_Circle_Button_Folder.transform;
            circle_pos.x += circleSpace;
        }
        // circle_pos.x is one step past the last dot, so subtracting circleSpace gives that dot's
        // x, and the folder moves left by half of it: dots at 0, 10 and 20 shift to −10, 0 and 10
        // when the folder starts at x 0.
        float cc_pos_resultVal = Gen_Circle_Button_Folder.transform.position.x - (circle_pos.x - circleSpace) / 2;
        Vector3 folderPos = Gen_Circle_Button_Folder.transform.position;
        folderPos.x = cc_pos_resultVal;
        Gen_Circle_Button_Folder.transform.position = folderPos;
        // Player's page, rounded up: rank 250 gives 2.5 and so page 3; rank 1 gives page 1.
        rawpages = (float)myranking / scoreList_View_Limit;
        pages = (int)rawpages;
        if (!(rawpages <= pages))
        {
            pages++;
        }
        focusrange = pages;
        genNavCircleButton[focusrange - 1].renderer.material = Nav_Circle_Hit_Material;
    }
    public virtual void CircleButtonRunTimeAction()
    {
        int circlenum = 0;
        for (circlenum = 0; circlenum <= numofcirclebutton - 1; circlenum++)
        {
            // A touched dot takes focus and resets the vertical scroll; every other dot is unlit
            // and the focused one relit, so it stays lit when the touch hits no dot.
            if (touched.transform.position == genNavCircleButton[circlenum].transform.position)
            {
                genNavCircleButton[circlenum].renderer.material = Nav_Circle_Hit_Material;
                focusrange = circlenum + 1;
                Vector3 boardPos = theMovingBoard.position;
                boardPos.y = 0;
                theMovingBoard.position = boardPos;
            }
            else
            {
                genNavCircleButton[circlenum].renderer.material = Nav_Circle_NoHit_Material;
                genNavCircleButton[focusrange - 1].renderer.material = Nav_Circle_Hit_Material;
            }
        }
    }
    /// <summary>
    /// Converts a change in focusrange into a target x one board-width per page, counted from the
    /// resting place of the page being left (page 1 rests at x 0), then eases toward it each frame.
    /// </summary>
    public virtual void MoveBoard()
    {
        if (curFocusRange < focusrange)
        {
            // Counted from the page being left: with spacing 960, going from page 1 to 3 gives 0 −
            // 960 × 2 = −1920.
            targetx = (Screen.width / 4 + boardXspacer) * (1 - curFocusRange);
            targetx -= (Screen.width / 4 + boardXspacer) * (focusrange - curFocusRange);
            curFocusRange = focusrange;
            Vector3 resetPos = theMovingBoard.position;
            // The vertical scroll resets so the new page starts at y 0.
            resetPos.y = 0;
            theMovingBoard.position = resetPos;
        }
        if (curFocusRange > focusrange)
        {
            targetx = (Screen.width / 4 + boardXspacer) * (1 - curFocusRange);
            targetx += (Screen.width / 4 + boardXspacer) * (curFocusRange - focusrange);
            curFocusRange = focusrange;
            Vector3 resetPos = theMovingBoard.position;
            resetPos.y = 0;
            theMovingBoard.position = resetPos;
        }
        float newX = Mathf.SmoothDamp(theMovingBoard.position.x, targetx, ref Board_Velocity, Board_X_Speed);
        Vector3 boardPos = theMovingBoard.position;
        boardPos.x = newX;
        theMovingBoard.position = boardPos;
    }
    /// <summary>
    /// Locks the buttons, plays the click and widens the button's x and z by enlargsize (y is set
    /// to 1) for the clip's length. It then restores the scale and loads "4_StoreScene".
    /// </summary>
    public virtual IEnumerator ButtonDely(Transform buttonname, AudioClip clicksound, float enlargsize)
    {
        buttonisready = false;
        this.audio.clip = clicksound;
        this.audio.Play();
        buttonname.localScale = new Vector3(buttonname.localScale.x + enlargsize, 1, buttonname.localScale.z + enlargsize);
        yield return new WaitForSeconds(clicksound.length);
        buttonname.localScale = new Vector3(buttonname.localScale.x - enlargsize, 1, buttonname.localScale.z - enlargsize);
        buttonisready = true;
        Application.LoadLevel("4_StoreScene");
    }
    public virtual void Main()
    {
    }
}
