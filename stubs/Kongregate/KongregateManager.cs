// SKELETON
public class KongregateManager
{
    public static readonly KongregateManager Instance = new KongregateManager();
    public bool HasKongPlus() { throw new System.NotImplementedException(); }
    public void NavAction(string category, string subCategory, string target, string action) { throw new System.NotImplementedException(); }
}
