/*
 * Unlocks five achievements once cumulative game stats reach fixed targets, and watches the stat
 * events only while the player is signed in. Sign-in subscribes the checks after a one-frame
 * delay, and sign-out and destruction remove them. Each check removes itself once its target is
 * met, so it stays quiet until the next sign-in.
 */
using UnityEngine;
using System.Collections;
using Trollpants.CloudOnce;

public class ValvorioAchievements : MonoBehaviour {

    /// <summary>
    /// Targets: 500 rooms, 100 enemies, 1 upgrade, 1 character and 5 weapons.
    /// </summary>
    int roomTarget = 500;
    int enemyTarget = 100;
    int upgradesTarget = 1;
    int characterTarget = 1;
    int weaponTarget = 5;

    void Awake()
    {
        Trollpants.CloudOnce.Cloud.OnSignedInChanged += onSignInChanged;

        // Handles a session that is already signed in when this object wakes, since no change
        // event would follow.
        if (Trollpants.CloudOnce.Cloud.IsSignedIn)
        {
            OnSignedIn();
        }
    }

    void onSignInChanged(bool _isSignedIn)
    {
        if (_isSignedIn)
        {
            OnSignedIn();
        }
        else
        {
            onSignedOut();
        }
    }

    void OnSignedIn()
	{
        // Stopping earlier coroutines keeps a quick repeat of sign-in from running a still-pending
        // subscription twice.
        StopAllCoroutines();
        StartCoroutine(waitForFrame());
	}

    IEnumerator waitForFrame()
    {
        yield return null;
        OnSignedInAction();
    }

    void OnSignedInAction()
    {
        RoundStats.enemiesDestroyedChanged += checkEnemyCount;
        RoundStats.roomCountChangedEvent += checkRoomCount;
        WinPrizeStateUI.CharacterPrize.characterUnlockedEvent += checkCharacter;
        WinPrizeStateUI.WeaponPrize.WeaponUnlockedEvent += checkWeapon;
        UpgradeClass.newUpgradeEvent += checkUpgrades;
    }

    void onSignedOut()
    {
        // Removing a handler that is not subscribed, such as a check that already unlocked, does
        // nothing.
        RoundStats.enemiesDestroyedChanged -= checkEnemyCount;
        RoundStats.roomCountChangedEvent -= checkRoomCount;
        WinPrizeStateUI.CharacterPrize.characterUnlockedEvent -= checkCharacter;
        WinPrizeStateUI.WeaponPrize.WeaponUnlockedEvent -= checkWeapon;
        UpgradeClass.newUpgradeEvent -= checkUpgrades;
    }

    void checkRoomCount()
    {
        // Example: once 500 or more rooms have been passed in total, the next room change unlocks
        // RoomCount and drops this handler.
        if(GameStats.cumulativeStats.roomsPassed >= roomTarget)
        {
            RoundStats.roomCountChangedEvent -= checkRoomCount;
            Achievements.RoomCount.Unlock();
        }
    }

    void checkEnemyCount()
    {
        if(GameStats.cumulativeStats.enemiesKilled >= enemyTarget)
        {
            RoundStats.enemiesDestroyedChanged -= checkEnemyCount;
            Achievements.DestroyEnemies.Unlock();
        }
    }

    void checkUpgrades()
    {
        if(GameStats.powerupUpgradeCount >= upgradesTarget)
        {
            UpgradeClass.newUpgradeEvent -= checkUpgrades;
            Achievements.UpgradePowerUp.Unlock();
        }
    }

    void checkWeapon()
    {
        if(GameStats.unlockedWeaponCount >= weaponTarget)
        {
            WinPrizeStateUI.WeaponPrize.WeaponUnlockedEvent -= checkWeapon;
            Achievements.UnlockWeapon.Unlock();
        }
    }
    void checkCharacter()
    {
        if(GameStats.unlockedCharacterCount >= characterTarget)
        {
            WinPrizeStateUI.CharacterPrize.characterUnlockedEvent -= checkCharacter;
            Achievements.UnlockCharacter.Unlock();
        }
    }

    void OnDestroy()
    {
        onSignedOut();
    }
}
