/*
 * Each frame this quits on Escape, logs the scene state on F5, and then refreshes the static
 * GameActionStatus input snapshot. That snapshot turns keyboard keys on Windows, or touches on
 * other platforms, into a horizontal move and a jump flag. The move uses radius as a speed
 * fraction and radian as the direction, 0 or π. The jump is limited by a hold-time budget. The
 * output flags are cleared at the start of every poll, while jumpLastTime, jumpFinished,
 * dropPosition and the stored touches keep their values across frames.
 */
using UnityEngine;

public class ControlManager : MonoBehaviour {

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
        if (Input.GetKeyUp(KeyCode.F5))
        {
            Debug.Log(GameStatus.currentSceneState.ToString());
        }
        GameActionStatus.Update();
    }
}

public class GameActionStatus
{
    public static bool isLeft = false;
    public static bool isRight = false;
    public static bool isUp = false;
    public static bool isDown = false;
    public static bool playerAreaTouched = false;
    public static bool isMoving = false;
    public static bool jumpTouched = false;
    /// <summary>
    /// Seconds the jump input has been held in total; this is compared against maxJumpTime.
    /// </summary>
    public static float jumpLastTime = 0;
    public static bool jumpFinished = false;
    /// <summary>
    /// Direction of movement in radians: 0 means right and about π means left, and only these two
    /// values are ever assigned.
    /// </summary>
    public static float radian = 0;
    /// <summary>
    /// Movement strength from 0 to 1. The keyboard gives 1, or 0.15 with Left Shift. Touch gives
    /// the horizontal drag distance divided by radiusDenominator, capped at 1.
    /// </summary>
    public static float radius = 0;
    public static Touch touches;
    public static Touch jumpTouches;
    /// <summary>
    /// Anchor of the virtual stick; horizontal drags are measured from its x.
    /// </summary>
    public static Vector2 dropPosition;

    public static float playerHeightBackup = 0;

    /// <summary>
    /// Pixels of horizontal drag that give full strength: 150 px from the anchor gives a radius of
    /// 1.
    /// </summary>
    public const float radiusDenominator = 150;

    public const float MaxX = 6.0f; 
    public const float MinX = -6.0f;
    public const float MaxY = 3.2f;
    public const float MinY = -3.2f;
    /// <summary>
    /// Used for two checks: as a dead zone on the touch radius, and as the tolerance for treating
    /// playerHeightBackup as standing on horizonHeight when re-arming a jump.
    /// </summary>
    public const float MinRadius = 0.02f;

    /// <summary>
    /// Longest a jump can be held, in seconds; at 60 fps this is roughly 18 frames before
    /// jumpFinished is set.
    /// </summary>
    public const float maxJumpTime = 0.3f;

    public const float horizonHeight = -1.985f;

    public static void Update()
    {
        CheckPlayerControl();
    }

    public static void CheckPlayerControl()
    {
        // These outputs are reset every poll, so a released key or a lifted finger stops movement
        // and jumping on the next frame.
        playerAreaTouched = false;
        jumpTouched = false;
        isMoving = false;

        radius = 0;

        if (SystemInfo.operatingSystemFamily == OperatingSystemFamily.Windows)
        {
            // Keyboard mode has no stick, so the anchor is set to a fixed point.
            dropPosition = new Vector2(160, 180); 

            // Left takes priority: when both directions are held, the right branch never runs.
            if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
            {

                playerAreaTouched = true;
                isMoving = true;

                if (Input.GetKey(KeyCode.LeftShift))
                { 

                    radius = 0.15f;

                }
                else
                { 
                    radius = 1.0f;
                }

                radian = 3.1415926f;

            }
            else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
            {

                playerAreaTouched = true;
                isMoving = true;

                if (Input.GetKey(KeyCode.LeftShift))
                {
                    radius = 0.15f;
                }
                else
                {
                    radius = 1.0f;
                }

                radian = 0f;

            }


            if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
            {

                // While budget remains, holding the key keeps jumpTouched set and uses up time.
                // Once the time passes maxJumpTime, jumpFinished blocks further jumping until it
                // is re-armed.
                if (!jumpFinished)
                {
                    jumpTouched = true;
                    jumpLastTime += Time.deltaTime;

                    if (jumpLastTime > maxJumpTime)
                    {
                        jumpFinished = true;
                    }
                }
                else
                {
                    // The jump re-arms while the key is still held only once the stored player
                    // height is within 0.02 of horizonHeight.
                    if (Mathf.Abs(playerHeightBackup - horizonHeight)  < MinRadius)
                    {
                        Debug.Log("jump error occured");
                        jumpFinished = false;
                    }

                }

            }
            else if (Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.UpArrow))
            {
                // Releasing the key ends the jump early, so it cannot resume until it is re-armed.
                jumpFinished = true;
            }

        }else if (SystemInfo.operatingSystemFamily == OperatingSystemFamily.Other) {

            // The lower-left region (x<560, y<600) works as a movement stick and the box from 1040
            // to 1200 by 80 to 240 works as a jump button. Only the first touch in the stick
            // region is used each frame.
            if (Input.touchCount >= 1)
            {
                for (int i = 1; i <= Input.touchCount; i++)
                {
                    if ((Input.touches[i - 1].position.x < 560) && (Input.touches[i - 1].position.y < 600) && !playerAreaTouched)
                    {

                        playerAreaTouched = true;

                        //for console
                        touches.phase = Input.touches[i - 1].phase;
                        touches.position = Input.touches[i - 1].position;

                        if (Input.touches[i - 1].phase == TouchPhase.Began)
                        {

                            // A new stick touch sets the anchor clamped to 80..240 on each axis;
                            // for example, a touch at (30, 300) anchors at (80, 240).
                            dropPosition = new Vector2(
                                Mathf.Min(Mathf.Max(80, Input.touches[i - 1].position.x), 240),
                                Mathf.Min(Mathf.Max(80, Input.touches[i - 1].position.y), 240)
                            );

                        }
                        else if ((Input.touches[i - 1].phase == TouchPhase.Moved) || (Input.touches[i - 1].phase == TouchPhase.Stationary))
                        {

                            // This is the position just copied from the current stick touch.
                            Vector2 tmpPosition = touches.position;

                            //calculate radius

                            radius = Mathf.Abs(tmpPosition.x - dropPosition.x) / radiusDenominator;
                            // For example, with the anchor at x 160, a finger at x 235 gives
                            // 75/150 = 0.5, and a finger at x 400 gives 1.6, which is capped to 1.
                            radius = Mathf.Min(radius, 1.0f);

                            

                            // A drag of 3 px or less (0.02 × 150) counts as no movement, and the
                            // radius is set back to 0.
                            if (radius > MinRadius)
                            {
                                isMoving = true;

                                if (touches.position.x < dropPosition.x)
                                {
                                    radian = 3.1415926f;
                                }
                                else
                                {
                                    radian = 0;
                                }
                            }
                            else
                            {
                                radius = 0;
                            }

                        }
                    }
                    else if ((Input.touches[i - 1].position.x > 1040) && (Input.touches[i - 1].position.x < 1200)
                               && (Input.touches[i - 1].position.y > 80) && (Input.touches[i - 1].position.y < 240) && !jumpTouched)
                    { 
                        jumpTouches.phase = Input.touches[i - 1].phase;
                        jumpTouches.position = Input.touches[i - 1].position;

                        // Holding the touch uses the same time budget and landing re-arm as the
                        // keyboard jump.
                        if ((Input.touches[i - 1].phase == TouchPhase.Moved) || (Input.touches[i - 1].phase == TouchPhase.Stationary))
                        {
                            if (!jumpFinished)
                            {
                                jumpTouched = true;
                                jumpLastTime += Time.deltaTime;

                                if (jumpLastTime > maxJumpTime)
                                {
                                    jumpFinished = true;
                                }
                            }
                            else
                            {
                                if (Mathf.Abs(playerHeightBackup - horizonHeight) < MinRadius)
                                {
                                    jumpFinished = false;
                                }
                            }
                        }
                        else if ((Input.touches[i - 1].phase == TouchPhase.Canceled) || (Input.touches[i - 1].phase == TouchPhase.Ended))
                        {
                            // Lifting or cancelling the touch ends the jump.
                            jumpFinished = true;
                        }
                    }
                }
            }
        }

    }
}
