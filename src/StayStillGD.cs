/*
 * Keeps the ragdoll camera over the ragdoll root in X and Y every frame.
 */
using UnityEngine;
 
public class StayStillGD : MonoBehaviour
{
    public GameObject ragdoll;
    public Camera ragdollCam;
    public float  Z_axis = 5f;
 
    // Use this for initialization
    void Start()
    {
        // Scene lookups by name fill fields left empty.
        if(!ragdoll)
            ragdoll = GameObject.Find("Root_J");

        if(!ragdollCam)
            ragdollCam = GameObject.Find("Ragdoll Camera").GetComponent<Camera>();
    }
 
    // Update is called once per frame
    void Update()
    {  
        ragdollCam.transform.position = new Vector3(ragdoll.transform.position.x, ragdoll.transform.position.y, -30f);
    }
}
