/*
 * Drives a three-button toggle for Everyplay commentary recording: camera, microphone or off.
 * SetActiveState hides the whole menu when Everyplay or commentary is not available. If face-cam
 * video is not supported, it hides the camera button and places the other two on either side of
 * its spot. SetEveryplayCommentarySetting updates the buttons, the description text and the
 * manager. When recording permission is missing, it requests permission and keeps the requested
 * setting. The RecordingPermissionChanged callback then applies that setting, or switches to Off
 * when permission is refused.
 */
using UnityEngine;

public class EveryplayCommentaryMenu : MonoBehaviour
{
	/// <summary>
	/// Sprite-sheet coordinates: each button has its own column, and row 0 is its lit state while
	/// row 1 is its unlit state.
	/// </summary>
	private const int offSpriteX = 0;
	private const int micSpriteX = 1;
	private const int camSpriteX = 2;
	private const int onY = 0;
	private const int offY = 1;

	public exSpriteFont descriptionText;
	public SpriteSheet btn_toggle_cam_spritesheet;
	public SpriteSheet btn_toggle_mic_spritesheet;
	public SpriteSheet btn_toggle_off_spritesheet;
	
	/// <summary>
	/// The setting waiting on a permission request. It is cleared on every call to
	/// SetEveryplayCommentarySetting.
	/// </summary>
	private EveryplayCommentarySetting requestedCommentarySetting;
	
	public void SetActiveState()
	{
		if(!EveryplayManager.Instance.IsEveryplayAvailable())
		{
			gameObject.SetActive(false);
			return;
		}

		EveryplayCommentarySetting setting = EveryplayManager.Instance.GetEveryplayCommentarySetting();
		if(setting == EveryplayCommentarySetting.NotAvailable)
		{
			gameObject.SetActive(false);
			return;
		}

		if(!Everyplay.FaceCamIsVideoRecordingSupported())
		{
			// The mic and off buttons move to 0.5 units left and right of the hidden camera
			// button's position.
			btn_toggle_mic_spritesheet.transform.position = btn_toggle_cam_spritesheet.transform.position;
			btn_toggle_mic_spritesheet.transform.position += Vector3.left * 0.5f;
				
			btn_toggle_off_spritesheet.transform.position = btn_toggle_cam_spritesheet.transform.position;
			btn_toggle_off_spritesheet.transform.position += Vector3.right * 0.5f;
				
			btn_toggle_cam_spritesheet.gameObject.SetActive(false);
		}

		SetEveryplayCommentarySetting(setting);
	}
	
	void Start()
	{
		SetActiveState();
	}
	
	void OnEnable()
	{
		Everyplay.FaceCamRecordingPermission += RecordingPermissionChanged;
	}
	
	void OnDisable()
	{
		Everyplay.FaceCamRecordingPermission -= RecordingPermissionChanged;
	}
	
	public void SetEveryplayCommentarySetting(EveryplayCommentarySetting setting)
	{
		// Cam is turned into Off when face-cam video cannot be recorded.
		if(!Everyplay.FaceCamIsVideoRecordingSupported() && setting == EveryplayCommentarySetting.Cam)
		{
			setting = EveryplayCommentarySetting.Off;
		}

		requestedCommentarySetting = EveryplayCommentarySetting.Unset;
		
		switch(setting)
		{
		case EveryplayCommentarySetting.Cam:
			// Without permission, the buttons, text and manager are left unchanged until
			// RecordingPermissionChanged calls back.
			if(Everyplay.FaceCamIsRecordingPermissionGranted())
			{
				SetButtonState(btn_toggle_cam_spritesheet, camSpriteX, true);
				SetButtonState(btn_toggle_mic_spritesheet, micSpriteX, false);
				SetButtonState(btn_toggle_off_spritesheet, offSpriteX, false);
				descriptionText.text = "Camera: Records FaceTime commentary while you play";
				EveryplayManager.Instance.SetEveryplayCommentary(setting);
			}
			else
			{
				Everyplay.FaceCamRequestRecordingPermission();
				requestedCommentarySetting = EveryplayCommentarySetting.Cam;
			}
			break;
			
		case EveryplayCommentarySetting.Mic:
			if(Everyplay.FaceCamIsRecordingPermissionGranted())
			{
				SetButtonState(btn_toggle_cam_spritesheet, camSpriteX, false);
				SetButtonState(btn_toggle_mic_spritesheet, micSpriteX, true);
				SetButtonState(btn_toggle_off_spritesheet, offSpriteX, false);
				descriptionText.text = "Mic: Records Audio commentary while you play";
				EveryplayManager.Instance.SetEveryplayCommentary(setting);
			}
			else
			{
				Everyplay.FaceCamRequestRecordingPermission();
				requestedCommentarySetting = EveryplayCommentarySetting.Mic;
			}
			break;
					
		case EveryplayCommentarySetting.Off:
			SetButtonState(btn_toggle_cam_spritesheet, camSpriteX, false);
			SetButtonState(btn_toggle_mic_spritesheet, micSpriteX, false);
			SetButtonState(btn_toggle_off_spritesheet, offSpriteX, true);
			descriptionText.text = "Off: No commentary is recorded while you play";
			EveryplayManager.Instance.SetEveryplayCommentary(setting);
			break;
			
		// Any other value, such as Unset or NotAvailable, turns all three buttons off, shows the
		// value's name and sets the manager to Unset.
		default:
			SetButtonState(btn_toggle_cam_spritesheet, camSpriteX, false);
			SetButtonState(btn_toggle_mic_spritesheet, micSpriteX, false);
			SetButtonState(btn_toggle_off_spritesheet, offSpriteX, false);
			descriptionText.text = setting.ToString();
			Debug.LogError("EveryplayCommentaryMenu:: SetEveryplayCommentarySetting: Can't do anything with EveryplayCommentarySetting." + setting);
			EveryplayManager.Instance.SetEveryplayCommentary(EveryplayCommentarySetting.Unset);
			break;
		}
	}
	
	private void SetButtonState(SpriteSheet button, int spriteX, bool isOn)
	{
		if(isOn)
		{
			// Turning a button on plays a scale-in. Turning it off stops any tween and restores
			// its scale, so a button switched off in the middle of its pop is not left shrunk.
			button.SetSpriteXY(spriteX, onY);
			iTween.ScaleFrom(button.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "delay", 0f, "easetype", iTween.EaseType.easeOutBack));
		}
		else
		{
			button.SetSpriteXY(spriteX, offY);
			iTween.Stop(button.gameObject);
			button.transform.localScale = Vector3.one;
		}
	}
	
	void RecordingPermissionChanged(bool granted)
	{
		if(granted)
		{
			// A grant only re-applies a setting that is waiting for permission. A refusal always
			// falls back to Off.
			if(requestedCommentarySetting == EveryplayCommentarySetting.Cam || requestedCommentarySetting == EveryplayCommentarySetting.Mic)
			{
				SetEveryplayCommentarySetting(requestedCommentarySetting);
			}
		}
		else
		{
			SetEveryplayCommentarySetting(EveryplayCommentarySetting.Off);
		}
	}
}
