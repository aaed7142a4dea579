using UnityEngine;
using GameAnalyticsSDK;


/**
 * Game Analytics implementation according to game design/user research questions.
 * 
 * This class is the Valvorio's custom wrapper for the Game Analytics library we're using.
 * 
 * */
public class ValvorioAnalytics : MonoBehaviour
{
	#region Definitions

	/// <summary>
	/// Cause of death labels. Keep 'em in sync with the events!!!
	/// </summary>
	public enum CauseOfDeath
	{
		Wall,
		SpeedBot,
		BullBot,
		BombBot,
	}

	/// <summary>
	/// All ad shown reasons in the game. Keep 'em in sync with the events!!!
	/// </summary>
	public enum AdShownType
	{
		Default,
		Interstitial,
		EarnCoins,
	}

	#endregion
	
	#region Static data

	public static CauseOfDeath latestCauseOfDeath { get; set; }

	#endregion

	#region Global Analytics features

	/// <summary>
	/// Called from bootstrap, will initialize some analytics instantly, and some later.
	/// </summary>
	public static void initialize()
	{
		// Setups up delegators to watch to claim earned premium coins by playing...
		CoinTracking.initialize();

		// Setup upgrade usage analytics by events...
		UpgradeTracking.initialize();
		SuperUpgradeTracking.initialize();

		// Setup play data to be claimed when player is about to play...
		GameModule.gameStarting -= onEnterGame;
		GameModule.gameStarting += onEnterGame;

		// Setup call backs for gameplay data claim after the player plays...
		EventManager.StartListening(ValvorioEvent.PlayerDeath, onPlayerDeath);
	}
	
	#endregion
	
	#region General API

	public static void reportPurchase(string _productID)
	{
		GameAnalytics.NewDesignEvent("purchase:" + _productID);
	}
	
	public static void reportAd(AdShownType _adSource)
	{
		GameAnalytics.NewDesignEvent("adShown:" + _adSource.ToString());
	}

	#endregion
	
	#region Collection

	/// <summary>
	/// Hooked to the event on/before entering gameplay...
	/// </summary>
	private static void onEnterGame()
	{
		// Log data when play started!
		CharacterData currentCharacterData = CharacterSelector.getCharacterData(CharacterSelector.selectedCharacter);
		// A selected character with no data skips the character event, but weapon and super events
		// are still sent.
		if (currentCharacterData != null)
			GameAnalytics.NewDesignEvent("character:" + currentCharacterData.displayName);
			
		GameAnalytics.NewDesignEvent("weapon:" + WeaponManager.selectedWeapon.ToString());
		GameAnalytics.NewDesignEvent("super:" + SuperWeaponManager.selectedSuper.ToString());
	}

	#endregion

	#region Events those trigger final collections

	/// <summary>
	/// Analytics data is collected one player death is triggered...
	/// </summary>
	private static void onPlayerDeath()
	{
		// Uses whatever cause was set last; if none was set this round, the previous round's cause
		// is reported.
		GameAnalytics.NewDesignEvent("death:" + latestCauseOfDeath.ToString());
		// The score is sent as the progression event's score value.
		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "default", GameScores.currentScore);
	}

	#endregion

	#region Coin usage claims

	/// <summary>
	/// Coin tracking.
	/// </summary>
	private static class CoinTracking
	{
		private const string RESOURCE_TYPE = "";
		private const string ITEM_TYPE = "";
		private const string ITEM_ID = "";
		private static int trackedCoins;
		
		public static void initialize()
		{
			// Starts from the current balance so the first change is compared against the loaded
			// wallet, not zero.
			trackedCoins = PlayerGameData.activeInstance.coinWallet.coins;
			// Removing before adding keeps a repeated initialize from subscribing the handler
			// twice.
			CoinWallet.coinsChangedEvent -= onCoinsChanged;
			CoinWallet.coinsChangedEvent += onCoinsChanged;
		}

		private static void onCoinsChanged(int _newCoins)
		{
			// Any change that is not an increase, including an equal value, is reported as a sink.
			if (_newCoins > trackedCoins)
				// This extra breakage of the API to the Source & Sink dichotomy is just wrong.
				GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, string.Empty, 0, string.Empty, string.Empty);
			else
				GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, string.Empty, 0, string.Empty, string.Empty);

			// Keeps the last seen balance so the next change can be compared against it.
			trackedCoins = _newCoins;
		}
	}

	#endregion

	#region Upgrade usage claims

	private static class UpgradeTracking
	{
		/// <summary>
		/// Held in a static array for the life of the app; each tracker stays subscribed to its
		/// upgrade and is never unsubscribed.
		/// </summary>
		private static UpgradeTracker[] trackers;

		public static void initialize()
		{
			int upgradeCount = UpgradeManager.upgrades.Count;
			trackers = new UpgradeTracker[upgradeCount];
			for (int i = upgradeCount - 1; i > -1; i--)
				trackers[i] = new UpgradeTracker(UpgradeManager.upgrades[i]);
		}

		private class UpgradeTracker
		{
			private UpgradeClass upgrade;

			public UpgradeTracker(UpgradeClass _upgrade)
			{
				upgrade = _upgrade;
				// Subscribing here means building trackers twice would report each upgrade change
				// twice.
				upgrade.changed += onUpgraded;
			}

			private void onUpgraded()
			{
				// The current level is sent as the event value, so one event name per upgrade
				// covers every level.
				GameAnalytics.NewDesignEvent("upgrade:" + upgrade.displayName, upgrade.currentLevel);
			}
		}
	}

	private static class SuperUpgradeTracking
	{
		private static SuperUpgradeTracker[] trackers;

		public static void initialize()
		{
			int superCount = SuperWeaponManager.weapons.Count;
			trackers = new SuperUpgradeTracker[superCount];
			for (int i = superCount - 1; i > -1; i--)
				trackers[i] = new SuperUpgradeTracker(SuperWeaponManager.weapons[i]);
		}

		private class SuperUpgradeTracker
		{
			private SuperWeaponData superWeapon;

			public SuperUpgradeTracker(SuperWeaponData _super)
			{
				superWeapon = _super;
				// Subscribing here means building trackers twice would report each super change
				// twice.
				superWeapon.dataChangedEvent += onUpgraded;
			}

			private void onUpgraded()
			{
				// The "upgrade:super:" prefix keeps super weapon events apart from regular upgrade
				// events.
				GameAnalytics.NewDesignEvent("upgrade:super:" + superWeapon.displayName, superWeapon.currentLevel);
			}
		}
	}

	#endregion
}
