/*
 * Shows credit pages stacked vertically under one container and scrolls them between the first and
 * last page. Start parents the pages and measures the scroll range. Update scrolls automatically
 * after a pause, while drags move the pages directly and restart that pause. Both paths go through
 * MoveCredits, which keeps scrollDistance matched to the container's offset. Taps open an external
 * page for named icons or start the close sequence from the OK button.
 */
using UnityEngine;
using System.Collections;

// Shows the credits of the game. Can be scrolled via touch.
public class CreditsMenu : Menu
{
    public GameObject img_blackfade;
    public GameObject btn_ok;
    public GameObject[] pages;

    /// <summary>
    /// Set when the close sequence starts, so further taps on the OK button cannot start
    /// ReturnToSubMenu again.
    /// </summary>
    private bool isClosing;

    /// <summary>
    /// Auto scroll waits autoScrollDelay seconds, then speeds up by autoScrollAcceleration per
    /// second until it reaches autoScrollSpeedMax. With these values that takes 3 seconds.
    /// </summary>
    private float autoScrollSpeedMax = 3.0f;
    private float autoScrollAcceleration = 1.0f;
    private float autoScrollSpeed;
    private float autoScrollDelay = 2.0f;
    private float autoScrollTimer;

    /// <summary>
    /// How far the container has moved up, kept within 0 to maxScrollDistance. Start sets the
    /// maximum to pageSeparation times (pages.Length - 1), e.g. 20 for three pages.
    /// </summary>
    private float scrollDistance;
    private float maxScrollDistance;

    private float pageSeparation = 10.0f;
    private GameObject pageContainer;

    private void Awake()
    {
        isClosing = false;
        img_blackfade.SetActive(false);

        if (AppManager.Instance.IsSessionActive())
        {
            img_blackfade.SetActive(true);
        }
    }

    private void Start()
    {
        pageContainer = new GameObject();
        pageContainer.transform.parent = this.transform;
        pageContainer.transform.localPosition = Vector3.zero;

        // The first page stays in place, and each later page i moves down by i * pageSeparation
        // before it is parented. The pages then keep their spacing as the container moves.
        pages[0].transform.parent = pageContainer.transform;
        for (int i = 1; i < pages.Length; i++)
        {
            pages[i].transform.position += Vector3.down * pageSeparation * i;
            pages[i].transform.parent = pageContainer.transform;
            maxScrollDistance += pageSeparation;
        }

        autoScrollTimer = autoScrollDelay;
    }

    private void Update()
    {
        autoScrollTimer -= Time.deltaTime;
        // Once the delay runs out, the timer is pinned at zero, so auto scroll runs every frame
        // until a drag resets it.
        if (autoScrollTimer < 0.0f)
        {
            autoScrollTimer = 0.0f;
            autoScrollSpeed += autoScrollAcceleration * Time.deltaTime;
            if (autoScrollSpeed > autoScrollSpeedMax)
            {
                autoScrollSpeed = autoScrollSpeedMax;
            }
            MoveCredits(autoScrollSpeed * Time.deltaTime);
        }
    }

    private void OnEnable()
    {
        FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
        FingerGestures.OnDragMove += FingerGestures_OnDragMove;
    }

    private void OnDisable()
    {
        FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
        FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
    }

    private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos)
    {
        fingerSelection = PickObject(fingerPos);

        if (fingerSelection == null)
        {
            return;
        }

        if (fingerSelection == btn_ok && !isClosing)
        {
            StartCoroutine("ReturnToSubMenu");
            return;
        }

        switch (fingerSelection.name)
        {
            case "epicskater_icon_facebook": Application.OpenURL("http://facebook.example/game-page"); break;
            case "epicskater_icon_instagram": Application.OpenURL("http://photos.example/game-page"); break;
            case "epicskater_icon_reddit": Application.OpenURL("http://forum.example/r/game-page"); break;
            case "epicskater_icon_twitter": Application.OpenURL("https://microblog.example/game-page"); break;
            case "epicskater_logo": Application.OpenURL("http://www.game-site.example"); break;

            case "sollenex_icon_facebook": Application.OpenURL("https://www.facebook.example/publisher-page"); break;
            case "sollenex_icon_twitter": Application.OpenURL("https://microblog.example/publisher-page"); break;
            case "sollenex_logo": Application.OpenURL("http://www.publisher-site.example"); break;

            case "garneren_icon_facebook": Application.OpenURL("https://www.facebook.example/studio-page"); break;
            case "garneren_icon_twitter": Application.OpenURL("https://microblog.example/studio-page"); break;
            case "garneren_logo": Application.OpenURL("http://www.studio-site.example"); break;
        }
    }

    private void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta)
    {
        // Both screen points go through the GUI camera, so the pages move by the world distance
        // the finger covered. Only the vertical part is used.
        Vector3 before = GUICamera.Instance.camera.ScreenToWorldPoint(fingerPos);
        Vector3 after = GUICamera.Instance.camera.ScreenToWorldPoint(fingerPos + delta);
        float distance = after.y - before.y;  // Calculate the world-space delta y

        MoveCredits(distance);

        // Every drag move restarts the delay and drops the speed to zero, so auto scroll resumes
        // from rest two seconds after the last move.
        autoScrollTimer = autoScrollDelay;
        autoScrollSpeed = 0.0f;
    }

    private void MoveCredits(float distance)
    {
        // Clamps the step so scrollDistance ends within 0 to maxScrollDistance. For example, with
        // scrollDistance 19, maximum 20 and a step of 3, the step becomes 1.
        if (scrollDistance + distance <= 0.0f) // Not going to allow to go below
        {
            distance = -scrollDistance;
        }

        else if (scrollDistance + distance >= maxScrollDistance) // Not going to allow to go above
        {
            distance = maxScrollDistance - scrollDistance;
        }

        scrollDistance += distance;
        pageContainer.transform.Translate(Vector3.up * distance);
    }

    private IEnumerator ReturnToSubMenu()
    {
        isClosing = true;

        SoundManager.Instance.Play(UISound.UISelect);
        iTween.PunchScale(btn_ok, new Vector3(1.2f, 1.2f, 1.0f), 0.2f);
        // Waits as long as the 0.2-second punch, so the animation finishes before the menu
        // changes.
        yield return new WaitForSeconds(0.2f);
        MenuManager.Instance.ReturnToPauseMenuFromCredits();
        yield break;
    }
}
