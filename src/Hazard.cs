using UnityEngine;

public class Hazard : MonoBehaviour {
	// When randomness is active, this tells it how likely to be used
	// 1 is always, 2 is 50%, 3 is 33%, 4 is 25%, etc.
	public int randomnessTier3;
	public bool alwaysActiveTier3;
	
	public int randomnessTier4;
	public bool alwaysActiveTier4;

	// Use this for initialization
	void Start ()
	{
		Initialize();
	}
	
	public void Initialize()
	{
		// Every hazard starts hidden; calling Initialize again hides it again.
		this.gameObject.SetActive(false);
	}
}
