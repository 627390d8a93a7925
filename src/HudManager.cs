/*
 * Drives a heads-up display that shows the skater's x position as a distance readout and shows,
 * shakes or hides star sprites by bonus levels read from the skater's ScoreTracker. Awake
 * registers the static instance, finds the distance text under the "score_hud" child and hides
 * every star. Start then runs SlowUpdater every 0.15 seconds after a 0.5 second delay. While a
 * session or short run is active, each tick refreshes the text and calls both Play methods.
 * lastDistance holds the previous tick's x.
 */
using UnityEngine;

public class HudManager : MonoBehaviour {
	
	public exSprite 		guiSmallStar;
	public exSprite 		guiSmallStar2;
	public exSprite 		guiSmallStarDist;
	
	private exSpriteFont	distanceText;
	
	private float lastDistance;
	
	public static HudManager Instance {get;set;}

	public int score { get; set; }
	
	void Awake(){
		
		Instance = this;
		
		Transform scoreHud 	= transform.Find("score_hud").transform;
		
		distanceText	= scoreHud.FindChild("gui_distance").GetComponent<exSpriteFont>();

		// The Stop methods check each sprite first, so unassigned sprites are skipped here.
		StopDistStarJiggle ();
		StopSmallStarJiggle ();
	}

	// Use this for initialization
	void Start () {
		InvokeRepeating("SlowUpdater", 0.5f, 0.15f);
		
		StopDistStarJiggle ();
		StopSmallStarJiggle ();
	}
	
	public void CalculateStatTotals(){
		StopDistStarJiggle ();
		StopSmallStarJiggle ();
	}

	void SlowUpdater(){	// This is slowupdate for text items, so we don't save on the text being refreshed
		bool isRunActive = false;
		if ((SessionManager.Instance && SessionManager.Instance.IsActive ()) || (ShortRunManager.Instance && ShortRunManager.Instance.isActiveAndEnabled)) {
			isRunActive = true;
		}
		
		if (isRunActive) {
			// The distance star plays only when x grew since the last tick, e.g. 12.0 to 13.5. The
			// small stars play on every active tick.
			if (lastDistance < Skater.Instance.transform.position.x) {
				PlayDistStarJiggle ();
			}
			// Negative x shows "00". Otherwise "0,0" groups thousands and pads to two digits, e.g.
			// 1234.6 gives "1,235" and 5 gives "05".
			distanceText.text 		= (Skater.Instance.transform.position.x<0) ? "00":Skater.Instance.transform.position.x.ToString("0,0");

			lastDistance 		= Skater.Instance.transform.position.x;
			PlaySmallStarJiggle ();
		}
	}

	public void PlayDistStarJiggle(){
		ScoreTracker scoreTracker = Skater.Instance.GetComponent<ScoreTracker>();
		// Level 3 shows the star at full size and level 2 at 0.6 scale. Any other level changes
		// nothing.
		if (scoreTracker.GetBonusLevel (BonusType.DistancePoints) == 3) {
			if (!guiSmallStarDist.gameObject.activeSelf) {
				guiSmallStarDist.gameObject.SetActive (true);
			}
			guiSmallStarDist.transform.localScale 	= new Vector3(1f,1f,1f);
			// A new shake starts only when no iTween runs on the star, so ticks every 0.15 seconds
			// don't stack 0.5 second shakes.
			if(iTween.Count(guiSmallStarDist.gameObject)<=0){
				iTween.ShakePosition(guiSmallStarDist.gameObject, new Vector3(0.2f,0.2f,0), 0.5f);
			}
		} else if (scoreTracker.GetBonusLevel (BonusType.DistancePoints) == 2) {
			if (!guiSmallStarDist.gameObject.activeSelf) {
				guiSmallStarDist.gameObject.SetActive (true);
			}
			guiSmallStarDist.transform.localScale 	= new Vector3(0.6f,0.6f,0.6f);
			if(iTween.Count(guiSmallStarDist.gameObject)<=0){
				iTween.ShakePosition(guiSmallStarDist.gameObject, new Vector3(0.2f,0.2f,0), 0.5f);
			}
		}
	}

	public void StopDistStarJiggle(){
		if(guiSmallStarDist){
			guiSmallStarDist.transform.localScale 	= new Vector3(0.6f,0.6f,0.6f);
			guiSmallStarDist.gameObject.SetActive(false);
		}
	}
	
	public void PlaySmallStarJiggle(){
		ScoreTracker scoreTracker = Skater.Instance.GetComponent<ScoreTracker>();
		// Level 3 shows both stars, shaken in opposite directions. Level 2 shows only the first.
		if (scoreTracker.GetBonusLevel (BonusType.TotalScore) == 3) {
			if (!guiSmallStar.gameObject.activeSelf) {
				guiSmallStar.gameObject.SetActive (true);
			}
			if (!guiSmallStar2.gameObject.activeSelf) {
				guiSmallStar2.gameObject.SetActive (true);
			}
			if(iTween.Count(guiSmallStar.gameObject)<=0){
				iTween.ShakePosition(guiSmallStar.gameObject, new Vector3(0.2f,0.2f,0.2f), 0.5f);
			}
			if(iTween.Count(guiSmallStar2.gameObject)<=0){
				iTween.ShakePosition(guiSmallStar2.gameObject, new Vector3(-0.2f,-0.2f,-0.2f), 0.5f);
			}
		} else if (scoreTracker.GetBonusLevel (BonusType.TotalScore) == 2) {
			if (!guiSmallStar.gameObject.activeSelf) {
				guiSmallStar.gameObject.SetActive (true);
			}
			if(iTween.Count(guiSmallStar.gameObject)<=0){
				iTween.ShakePosition(guiSmallStar.gameObject, new Vector3(0.2f,0.2f,0.2f), 0.5f);
			}
		}
	}
	
	public void StopSmallStarJiggle(){
		if(guiSmallStar){
			guiSmallStar.gameObject.SetActive(false);
		}
		if(guiSmallStar2){
			guiSmallStar2.gameObject.SetActive(false);
		}
	}
}
