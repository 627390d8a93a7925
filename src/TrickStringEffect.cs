/*
 * Plays a pop-and-vanish animation: an iTween punch scale, a hold, a shrink to a tenth of base
 * size, then self-destruction, driven by a stage counter in Update.
 */
using UnityEngine;

public class TrickStringEffect : MonoBehaviour
{
	float scaleUpAmount = 2.0f;
	float scaleUpTime = 0.5f;
	
	float holdScaleTime = 1.0f;
	
	float scaleDownAmount = 0.1f;
	float scaleDownTime = 0.2f;
	
	Vector3 baseScale;
	Vector3 upScale;
	Vector3 downScale;
	
	int stage = 0; // 0 is punching up, 1 is holding scale, 2 is flying ot of sight
	
	float timer = 0.0f;
	
	bool justFinished = false;
	
	void Start()
	{
		baseScale = this.transform.localScale;
		
		upScale = baseScale * scaleUpAmount;
		downScale = baseScale * scaleDownAmount;
		
		iTween.PunchScale( this.gameObject, upScale, scaleUpTime );
		
		justFinished = false;
	}
	
	void Update()
	{
		switch ( stage ) {
		case 0:
			timer += Time.deltaTime;
			if ( timer >= scaleUpTime ) {
				// Timer is reset so stage 2 can reuse it for the shrink.
				timer = 0.0f;
				stage = 1;
			}
			break;
			
		case 1:
			holdScaleTime -= Time.deltaTime;
			if ( holdScaleTime <= 0.0f ) {
				
				iTween.ScaleTo( this.gameObject, downScale, scaleDownTime );
				
				stage = 2;
			}
			break;
			
		case 2:
			timer += Time.deltaTime;
			if ( timer >= scaleDownTime ) {
				
				// Set one frame before stage 3 destroys the object, so JustFinished reports true
				// while it still exists.
				justFinished = true;
				
				stage = 3;
			}
			break;
			
		case 3:
			Destroy( this.gameObject );
			break;
		}
	}
	
	public bool JustFinished()
	{
		return justFinished;
	}

}
