/*
 * Turns one held pointer into skater commands: touches on a device, or the mouse buttons in the
 * editor. AddTouch picks the primary finger and calls StartTouch to set the swipe origin and
 * timers. Each Process frame then follows the pointer, moves the origin to the pointer after it
 * rests, updates the live direction and runs the manual countdowns. On release, TouchEnd measures
 * the final swipe. A short swipe triggers an ollie, and a longer one leaves a direction for
 * GetAirTrickInputDirection. Cleanup must run after readers each frame, because it clears the
 * one-shot ollie and stores the position that IsTouchMoving compares against.
 */
using UnityEngine;

public class SkaterInputTouch : SkaterInput
{
    /// <summary>
    /// Game-time seconds the countdown must run, after the last swipe lands in a manual group,
    /// before a still hold counts as a manual.
    /// </summary>
    private float triggerManualDelay = 0.15f;

    /// <summary>
    /// A fraction of screen height. Awake turns it into pixels, so a 1080-pixel screen gives a
    /// 54-pixel minimum swipe.
    /// </summary>
    private float minSwipeDistancePctOfScreenHeight = 0.05f;

    /// <summary>
    /// Seconds the pointer must stay still before the swipe origin moves to its current position.
    /// </summary>
    private float swipeMotionStoppedTime = 1f;

    private InputDirection currentSwipeDirection;

    /// <summary>
    /// The last non-neutral direction of the current touch. It chooses between manual and nose
    /// manual, and TouchEnd resets it to Neutral.
    /// </summary>
    private InputDirection swipeDirectionBeforeTouchStoppedMoving;

    /// <summary>
    /// -1 means no finger is tracked. AddTouch adopts a finger only while the value is -1.
    /// </summary>
    private int primaryFingerID;

    private Vector2 touchStartPosition;

    private Vector2 currentTouchPosition;

    /// <summary>
    /// Updated only in Cleanup, so it holds the previous frame's position during Process and the
    /// queries.
    /// </summary>
    private Vector2 previousTouchPosition;

    private bool isTwoFingerTouch;

    private bool isTouchActive;

    private bool isUsingMouse;

    /// <summary>
    /// A one-shot flag: TouchEnd sets it and the next Cleanup clears it.
    /// </summary>
    private bool ollieCommandActive;

    private float manualCountdown;

    private float noseManualCountdown;

    private float minSwipeDistance;

    private float swipeMotionStoppedCountdown;

    private void Awake()
    {
        // Computed once from the screen height at Awake.
        minSwipeDistance = Screen.height * minSwipeDistancePctOfScreenHeight;
        primaryFingerID = -1;
        if (Application.isEditor)
        {
            isUsingMouse = true;
        }
        else
        {
            isUsingMouse = false;
        }
    }

    public override bool IsTouchController()
    {
        return true;
    }

    public override void Process()
    {
        if (isUsingMouse)
        {
            ProcessMouseInput();
        }
        else
        {
            ProcessTouchInput();
        }
    }

    public override void Cleanup()
    {
        ollieCommandActive = false;
        previousTouchPosition = currentTouchPosition;
    }

    public override bool HasCrouchInput()
    {
        return isTouchActive;
    }

    public override bool HasOllieInput()
    {
        return ollieCommandActive;
    }

    private void ProcessManualCountdown()
    {
        // Left, up-left, down-left and down select a manual. The countdown runs only on frames
        // when the remembered swipe is in this group.
        if (swipeDirectionBeforeTouchStoppedMoving == InputDirection.Left || swipeDirectionBeforeTouchStoppedMoving == InputDirection.UpLeft || swipeDirectionBeforeTouchStoppedMoving == InputDirection.DownLeft || swipeDirectionBeforeTouchStoppedMoving == InputDirection.Down)
        {
            manualCountdown -= TimeManager.Instance.DeltaGameTime();
        }
    }

    /// <summary>
    /// All four conditions must hold. For example, swipe left, let the 0.15 s countdown expire,
    /// then hold the finger still.
    /// </summary>
    public override bool HasManualInput()
    {
        if (!isTouchActive)
        {
            return false;
        }
        if (swipeDirectionBeforeTouchStoppedMoving != InputDirection.Left && swipeDirectionBeforeTouchStoppedMoving != InputDirection.UpLeft && swipeDirectionBeforeTouchStoppedMoving != InputDirection.DownLeft && swipeDirectionBeforeTouchStoppedMoving != InputDirection.Down)
        {
            return false;
        }
        if (manualCountdown > 0f)
        {
            return false;
        }
        return !IsTouchMoving();
    }

    private void ProcessNoseManualCountdown()
    {
        // Right, up-right, down-right and up select a nose manual, which mirrors the manual group.
        if (swipeDirectionBeforeTouchStoppedMoving == InputDirection.Right || swipeDirectionBeforeTouchStoppedMoving == InputDirection.UpRight || swipeDirectionBeforeTouchStoppedMoving == InputDirection.DownRight || swipeDirectionBeforeTouchStoppedMoving == InputDirection.Up)
        {
            noseManualCountdown -= TimeManager.Instance.DeltaGameTime();
        }
    }

    public override bool HasNoseManualInput()
    {
        if (!isTouchActive)
        {
            return false;
        }
        if (swipeDirectionBeforeTouchStoppedMoving != InputDirection.Right && swipeDirectionBeforeTouchStoppedMoving != InputDirection.UpRight && swipeDirectionBeforeTouchStoppedMoving != InputDirection.DownRight && swipeDirectionBeforeTouchStoppedMoving != InputDirection.Up)
        {
            return false;
        }
        if (noseManualCountdown > 0f)
        {
            return false;
        }
        return !IsTouchMoving();
    }

    /// <summary>
    /// Reports nothing while the pointer is held. After release it returns the direction that
    /// TouchEnd computed, until the next Process sets it back to Neutral.
    /// </summary>
    public override InputDirection GetAirTrickInputDirection()
    {
        if (isTouchActive)
        {
            return InputDirection.Neutral;
        }
        return currentSwipeDirection;
    }

    public override InputDirection GetCurrentInputDirection()
    {
        if (isTouchActive)
        {
            // Uses the eight single-finger sectors, even during a two-finger touch.
            return GetSwipeDirection(currentTouchPosition, isDoubleInput: false);
        }
        return InputDirection.Neutral;
    }

    private void ProcessMouseInput()
    {
        if (isTouchActive)
        {
            // Saves the previous frame's direction before it is recomputed below, so a swipe is
            // remembered even after the pointer stops.
            if (currentSwipeDirection != InputDirection.Neutral)
            {
                swipeDirectionBeforeTouchStoppedMoving = currentSwipeDirection;
            }
            int heldButtonCount = 0;
            // The left button acts as the first finger. The right button marks a two-finger touch,
            // and that mark lasts until TouchEnd.
            if (Input.GetMouseButton(0))
            {
                heldButtonCount++;
            }
            if (Input.GetMouseButton(1))
            {
                isTwoFingerTouch = true;
                heldButtonCount++;
            }
            // With no button held the touch ends where the mouse now is, and the return skips the
            // per-frame updates.
            if (heldButtonCount == 0)
            {
                TouchEnd(Input.mousePosition, isTwoFingerTouch);
                return;
            }
            currentTouchPosition = Input.mousePosition;
            // The countdown drains while the pointer is still and refills on any movement. Once it
            // reaches zero, the origin follows the pointer on every still frame, so later swipes
            // are measured from the resting point.
            if (!IsTouchMoving())
            {
                swipeMotionStoppedCountdown -= TimeManager.Instance.DeltaGameTime();
                if (swipeMotionStoppedCountdown <= 0f)
                {
                    touchStartPosition = currentTouchPosition;
                }
            }
            else
            {
                swipeMotionStoppedCountdown = swipeMotionStoppedTime;
            }
            currentSwipeDirection = GetSwipeDirection(currentTouchPosition, isTwoFingerTouch);
            ProcessManualCountdown();
            ProcessNoseManualCountdown();
        }
        else
        {
            currentSwipeDirection = InputDirection.Neutral;
        }
    }

    private void ProcessTouchInput()
    {
        if (isTouchActive)
        {
            if (currentSwipeDirection != InputDirection.Neutral)
            {
                swipeDirectionBeforeTouchStoppedMoving = currentSwipeDirection;
            }
            bool primaryFingerFound = false;
            // Searches by fingerId rather than by index, because touch indices can shift as other
            // fingers go down or lift.
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).fingerId == primaryFingerID)
                {
                    primaryFingerFound = true;
                    currentTouchPosition = Input.GetTouch(i).position;
                    break;
                }
            }
            // If the primary finger is gone, the touch ends at its last known position.
            if (!primaryFingerFound)
            {
                TouchEnd(currentTouchPosition, isTwoFingerTouch);
                return;
            }
            if (!IsTouchMoving())
            {
                swipeMotionStoppedCountdown -= TimeManager.Instance.DeltaGameTime();
                if (swipeMotionStoppedCountdown <= 0f)
                {
                    touchStartPosition = currentTouchPosition;
                }
            }
            else
            {
                swipeMotionStoppedCountdown = swipeMotionStoppedTime;
            }
            // The live direction here always uses eight sectors. Only TouchEnd applies the
            // two-finger flag.
            currentSwipeDirection = GetSwipeDirection(currentTouchPosition, false);
            ProcessManualCountdown();
            ProcessNoseManualCountdown();
        }
        else
        {
            currentSwipeDirection = InputDirection.Neutral;
        }
    }

    /// <summary>
    /// Resets the origin and the timers. On a device, if no current touch matches primaryFingerID,
    /// the origin keeps its old value.
    /// </summary>
    public override void StartTouch()
    {
        if (isUsingMouse)
        {
            touchStartPosition = Input.mousePosition;
        }
        else
        {
            Touch[] touches = Input.touches;
            for (int i = 0; i < touches.Length; i++)
            {
                Touch touch = touches[i];
                if (touch.fingerId == primaryFingerID)
                {
                    touchStartPosition = touch.position;
                }
            }
        }
        isTouchActive = true;
        manualCountdown = triggerManualDelay;
        noseManualCountdown = triggerManualDelay;
        swipeMotionStoppedCountdown = swipeMotionStoppedTime;
    }

    /// <summary>
    /// A release closer than minSwipeDistance to the origin counts as a tap and sets the ollie. On
    /// a 1080-pixel screen, a 30-pixel release is Neutral and triggers an ollie.
    /// </summary>
    private void TouchEnd(Vector2 touchEndPosition, bool isDoubleInput)
    {
        isTouchActive = false;
        primaryFingerID = -1;
        swipeDirectionBeforeTouchStoppedMoving = InputDirection.Neutral;
        currentSwipeDirection = GetSwipeDirection(touchEndPosition, isDoubleInput);
        if (currentSwipeDirection == InputDirection.Neutral)
        {
            ollieCommandActive = true;
        }
        isTwoFingerTouch = false;
    }

    /// <summary>
    /// Restarts the swipe origin and timers only while a touch is held. Otherwise it does nothing.
    /// </summary>
    public override void ResetTouch()
    {
        if (isTouchActive)
        {
            StartTouch();
        }
    }

    public InputDirection GetSwipeDirection(Vector2 touchEndPosition, bool isDoubleInput)
    {
        float swipeDistance = Vector2.Distance(touchStartPosition, touchEndPosition);
        if (swipeDistance < minSwipeDistance)
        {
            return InputDirection.Neutral;
        }
        Vector2 delta = touchEndPosition - touchStartPosition;
        // Atan2 gives degrees in (-180, 180]. Adding 360 to negative angles maps them to [0, 360),
        // so -90 becomes 270.
        float swipeAngle = Mathf.Atan2(delta.y, delta.x) * Mathf.Rad2Deg;
        if (swipeAngle < 0f)
        {
            swipeAngle += 360f;
        }
        if (isDoubleInput)
        {
            // Two-finger swipes snap to four 90-degree sectors centred on the axes. 100 degrees
            // gives octant = 2 and quadrant = 1, so the result is enum value 10.
            int octant = (int)(swipeAngle / 45f);
            int quadrant = (octant + 1) / 2;
            if (quadrant == 4)
            {
                quadrant = 0;
            }
            // Two-finger results are enum values 9 to 12. Single-finger results below are 1 to 8.
            return (InputDirection)(8 + (quadrant + 1));
        }
        // Single-finger swipes use eight 45-degree sectors centred on the axes and diagonals. 30
        // degrees gives halfSector = 1 and sector = 1, so the result is enum value 2. 350 degrees
        // gives 15 and then 8, which wraps to 0 and returns value 1.
        int halfSector = (int)(swipeAngle / 22.5f);
        int sector = (halfSector + 1) / 2;
        if (sector == 8)
        {
            sector = 0;
        }
        return (InputDirection)(sector + 1);
    }

    /// <summary>
    /// Time.deltaTime cancels out, so the test is distance moved since last Cleanup divided by
    /// screen height. On a 1080-pixel screen, moving more than about 3.8 pixels in a frame counts
    /// as moving.
    /// </summary>
    public bool IsTouchMoving()
    {
        float distanceMoved = Vector2.Distance(currentTouchPosition, previousTouchPosition);
        float touchSpeed = distanceMoved / Time.deltaTime;
        if (touchSpeed / (Screen.height / Time.deltaTime) > 0.0035f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// fingerIndex indexes Input.touches, and an out-of-range index is ignored. The first finger
    /// becomes primary and starts the touch. Any finger added while one is tracked marks the touch
    /// as two-finger.
    /// </summary>
    public override void AddTouch(int fingerIndex)
    {
        if (fingerIndex < Input.touches.Length)
        {
            if (primaryFingerID == -1)
            {
                primaryFingerID = Input.touches[fingerIndex].fingerId;
                StartTouch();
            }
            else
            {
                isTwoFingerTouch = true;
            }
        }
    }
}
