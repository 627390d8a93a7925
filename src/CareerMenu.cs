/// <summary>
/// The career screen: the stats upgrades in their compact layout beside the coin balance, which
/// follows every purchase at once.
/// </summary>
public class CareerMenu : Menu
{
    public StatsMenu statsMenu;
    public DisplayCoins coinDisplay;

    void Start()
    {
        statsMenu.SetCareerMenu(this);
        statsMenu.OpenStatsMenu(false);
    }

    public void UpdateCoinHUDNow()
    {
        coinDisplay.UpdateAmount();
    }
}
