using UnityEngine;

/// <summary>
/// Scene names, PlayerPrefs keys and the game state shared by the menu and gameplay scripts.
/// Sound and music statuses are kept in PlayerPrefs, where 1 (true) means off, as SoundManager
/// saves them.
/// </summary>
public static class Constant
{
    public const string HomeScreen = "MainMenu";
    public const string GameplayScreen = "GamePlay";

    //PlayerPrefs keys
    public const string level = "level";
    public const string levelGangster = "levelGangster";
    public const string PlayerCoins = "PlayerCoins";

    public static int Selected_Level = 1;
    public static int currentLevel;
    public static int currentLevelGangster;
    public static int currentPlayerMode;
    public static int EnemyTaskLevelBase;
    public static int reasonOfLevelFail;
    public static int LevelBaseCoins;
    public static string CurrentScene;
    public static bool Isnext;
    public static bool IsNeXtLevelUnlock;

    //Coins taken by MainMenuScript.UnlockNextLevel
    public const int NextLevelUnlockValue = 1000;

    /// <summary>
    /// Unlocked cars of the current mode in VehicleManager's table, where mode 1 starts at 5.
    /// </summary>
    public static int unlockedCars
    {
        get
        {
            int count = 0;
            for (int i = 0; i < 5; i++)
                if (VehicleManager.vehicleArray[currentPlayerMode * 5 + i].isLoacked == 0)
                    count++;
            return count;
        }
    }

    public static bool GetSoundStatus()
    {
        return PlayerPrefs.GetInt("SoundStatus", 0) == 1;
    }

    public static void SetSoundStatus(bool status)
    {
        PlayerPrefs.SetInt("SoundStatus", status ? 1 : 0);
    }

    public static bool GetMusicStatus()
    {
        return PlayerPrefs.GetInt("MusicStatus", 0) == 1;
    }

    public static void SetMusicStatus(bool status)
    {
        PlayerPrefs.SetInt("MusicStatus", status ? 1 : 0);
    }

    public static void SetRateUsStatus(bool status)
    {
        PlayerPrefs.SetInt("RateUsStatus", status ? 1 : 0);
    }
}
