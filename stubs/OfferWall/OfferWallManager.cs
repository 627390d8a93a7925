// SKELETON
public class OfferWallManager
{
    public static readonly OfferWallManager Instance = new OfferWallManager();
    public void OpenOfferWall() { throw new System.NotImplementedException(); }
}
