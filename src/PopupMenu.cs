using UnityEngine;

public class PopupMenu : Menu
{
    public GameObject btnOk;
    public exSpriteFont Title;
    public exSpriteFont Discription;

    /// <summary>
    /// INIT
    /// </summary>
    private void Start()
    {
    }

    /// <summary>
    /// UPDATE
    /// </summary>
    private void Update()
    {

    }

    void OnEnable()
    {
        // Tap handling is hooked only while the popup is enabled, so a hidden popup never reacts
        // to taps.
        FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
    }

    void OnDisable()
    {
        FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
    }

    private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos)
    {
        fingerSelection = PickObject(fingerPos);
        // The picked object is handled after a 0.1 second delay; a second tap within that time
        // replaces the selection and cancels the first, pending click.
        CancelInvoke("HandleButtonClick");
        Invoke("HandleButtonClick", 0.1f);
    }

    private void HandleButtonClick()
    {
        if (fingerSelection == btnOk)
        {
            // Only the OK button closes the popup; taps anywhere else are ignored.
            MenuManager.Instance.CloseSubMenu();
        }
    }

    public void SetPreviousMenu(GameObject targetObject) { }
    public override void SetPopupTitle(string title)
    {
        Title.text = title;
    }
    public override void SetPopupDiscription(string description)
    {
        Discription.text = description;
    }

    private void ProcessInput()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
        }
    }
}
