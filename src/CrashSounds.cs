using UnityEngine;

public class CrashSounds : MonoBehaviour {

    private Rigidbody rigBody;
    private bool hasPlayedSplash;

	// Use this for initialization
	void Start () {
        // Expects a parent; the rigidbody may be missing, in which case the hit loop is not
        // started and Update does nothing.
        rigBody = transform.parent.GetComponent<Rigidbody>();
        SoundManager.Instance.Play(SFXSound.SFXBodyFall, false);
        hasPlayedSplash = false;

        if (rigBody != null)
        {
            SoundManager.Instance.Play(SFXSound.SFXPlayerHitLp, true);
        }
        
	}

    void OnDestroy()
    {
        // Stops the looping hit sound by numeric id when this object goes away, so the loop does
        // not outlive the crash.
        SoundManager.Instance.Stop((int)SFXSound.SFXPlayerHitLp);

    }
	// Update is called once per frame
	void Update () {
	    
        if(rigBody != null)
        {
            // Cuts the hit loop once the body moves in negative x.
            if (rigBody.velocity.x < 0)
            {
                SoundManager.Instance.Stop((int)SFXSound.SFXPlayerHitLp);
                
            }
        }

	}

    void OnTriggerEnter(Collider collider)
    {

        // jank code to ignore the weird range box
        if (collider.tag == "Ragdoll")
        {
            return;
        }


        // hasPlayedSplash limits the splash to the first water contact, while the body hit below
        // plays on every trigger entry.
        if (collider.gameObject.layer == LayerMask.NameToLayer("Water") && hasPlayedSplash  == false)
        {
            SoundManager.Instance.Play(SFXSound.SFXPlayerSplash,false);
            Debug.LogWarning("Splash!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            hasPlayedSplash = true;
        }
        SoundManager.Instance.PlayRandom(SFXSound.SFXBodyHit1, SFXSound.SFXPlayerHitLp);
    }
}
