/*
 * Animates a sprite-font number that shrinks from large to its base scale over half a second, then
 * fades out over another half second and destroys itself. Awake caches the font and base scale and
 * arms both timers; SetText sets the text and resets its color to white at startAlpha.
 */
using UnityEngine;

public class HugeNumber : MonoBehaviour {
	float startScaleMultiplier = 100.0f;
	float startAlpha = 0.75f;
	float scaleDownDuration = 0.5f;
	
	float fadeOutDuration = 0.5f;
	
	exSpriteFont spriteFont;
	
	float scaleDownTimer = 0.0f;
	float fadeOutTimer = 0.0f;
	
	Vector3 baseScale;
	
	void Awake()
	{
		spriteFont = this.gameObject.GetComponent<exSpriteFont>();
		
		baseScale = this.transform.localScale;
		
		scaleDownTimer = scaleDownDuration;
		fadeOutTimer = fadeOutDuration;
	}
	
	public void SetText( string text )
	{
		spriteFont.text = text;

		Color color = new Color( 1.0f, 1.0f, 1.0f, startAlpha );
		spriteFont.topColor = color;
		spriteFont.botColor = color;
	}
	
	void Update()
	{
		if ( scaleDownTimer > 0.0f ) {
			scaleDownTimer -= Time.deltaTime;
			if ( scaleDownTimer < 0.0f ) {
				scaleDownTimer = 0.0f;
			}
			
			// scaleFraction runs from 1 to 0, so scale goes from 101x base to base; at 0.5 it is
			// 51x.
			float scaleFraction = scaleDownTimer / scaleDownDuration;
			this.transform.localScale = baseScale * ( 1.0f + (1.0f * startScaleMultiplier * (scaleFraction)) );
		}
		else {
			// Fading begins the frame after scaling reaches base size; e.g. with 0.25 s left the
			// fraction is 0.5, so alpha is 0.5 × 0.75 = 0.375.
			fadeOutTimer -= Time.deltaTime;
			if ( fadeOutTimer <= 0.0f ) {
				// Destroy us
				Destroy( this.gameObject );
			}
			else {
				float fadeFraction = fadeOutTimer / fadeOutDuration;
				Color color = new Color( 1.0f, 1.0f, 1.0f, fadeFraction*startAlpha );
				spriteFont.topColor = color;
				spriteFont.botColor = color;
			}
		}
	}
}
