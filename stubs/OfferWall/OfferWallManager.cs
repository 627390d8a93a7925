// Stand-in for the offer wall service's manager (not the service itself): opening it is only logged.
using UnityEngine;

public class OfferWallManager
{
    public static readonly OfferWallManager Instance = new OfferWallManager();

    public void OpenOfferWall() { Debug.Log("Offer wall opened"); }
}
