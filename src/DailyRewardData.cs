using UnityEngine;

// Small class for storing the momentarily data of the daily reward system.
public class DailyRewardData
{
    private int coins;
    private int sodas;
    
    /// <summary>
    /// Holds one day's reward; a day pays coins when Coins is greater than zero, otherwise it pays
    /// sodas.
    /// </summary>
    public DailyRewardData(int coins, int sodas)
    {
        this.coins = coins;
        this.sodas = sodas;
    }
    
    public int Coins
    {
        get {return coins;}
    }
    
    public int Sodas
    {
        get {return sodas;}
    }
}
