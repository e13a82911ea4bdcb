/*
 * Checks that VehicleManager reads each car's lock and price from PlayerPrefs when its component
 * is added, and that Unlockcar saves the lock and updates Constant.unlockedCars for the current
 * mode.
 */
using UnityEngine;
using Xunit;

public class VehicleTableTests : GameTest
{
    [Fact]
    public void TableIsReadFromPlayerPrefsAndUnlockcarUnlocksInEachMode()
    {
        PlayerPrefs.SetInt("isLoacked1", 0);
        PlayerPrefs.SetInt("price2", 2500);
        new GameObject("VehicleManager").AddComponent<VehicleManager>();
        Assert.Equal(0, VehicleManager.vehicleArray[1].isLoacked);
        Assert.Equal(2500, VehicleManager.vehicleArray[2].Price);
        // With entry 1 saved as unlocked, the police count is 2.
        Assert.Equal(2, Constant.unlockedCars);

        VehicleManager.Unlockcar(0, 3);
        Assert.Equal(0, PlayerPrefs.GetInt("isLoacked3", 1));
        Assert.Equal(3, Constant.unlockedCars);

        // Gangster cars sit 5 places further on in the table.
        Constant.currentPlayerMode = 1;
        Assert.Equal(1, Constant.unlockedCars);
        // In gangster mode, car 2 maps to entry 7, and entry 2 is left untouched.
        VehicleManager.Unlockcar(0, 2);
        Assert.Equal(0, VehicleManager.vehicleArray[7].isLoacked);
        Assert.Equal(0, PlayerPrefs.GetInt("isLoacked7", 1));
        Assert.Equal(1, VehicleManager.vehicleArray[2].isLoacked);
        Assert.Equal(2, Constant.unlockedCars);
    }
}
