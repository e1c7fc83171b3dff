using System;

/// <summary>
/// This class contains the game statistics, including the last shop opened, when the shops were
/// last restocked, the restock interval and the current music event.
/// </summary>
[Serializable()]
public class GameStats
{

    public string lastShopOpened;
    public DateTime shopsLastRestocked;
    public int restockMinutes;
    public string musicEvent;

    /// <summary>
    /// BinaryFormatter does not run this constructor on load, so these defaults apply only to new
    /// instances.
    /// </summary>
    public GameStats()
    {
        this.lastShopOpened = string.Empty;
        this.shopsLastRestocked = new DateTime(2017, 1, 1, 0, 0, 1);
        this.restockMinutes = 1;
    }



    /// <summary>
    /// Moves the restock time of CurrentGameState's stats, not this instance's, by restockMinutes ×
    /// intervals. For example, 1 minute × 2.5 adds 2 min 30 s.
    /// </summary>
    public void UpdateRestockTime(double intervals)
    {
        TimeSpan restockTimeSpan = TimeSpan.FromMinutes(restockMinutes);
        CurrentGameState.GameStats.ShopsLastRestocked += TimeSpan.FromMinutes(restockTimeSpan.TotalMinutes * (intervals));
    }


    //This next set of functions are so that GameStats can be retrieved from other classes/scripts
    public DateTime ShopsLastRestocked
    {
        get
        {
            return shopsLastRestocked;
        }
        set
        {
            shopsLastRestocked = value;
        }
    }

    public String MusicEvent
    {
        get
        {
            return musicEvent;
        }
        set
        {
            musicEvent = value;
        }
    }

    public string LastShopOpened
    {
        get
        {
            return lastShopOpened;
        }
        set
        {
            lastShopOpened = value;
        }
    }

    public int RestockMinutes
    {
        get
        {
            return restockMinutes;
        }
        set
        {
            restockMinutes = value;
        }
    }



}
