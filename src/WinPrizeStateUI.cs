/*
 * Rolls a prize when the win-prize state starts rolling, picking a category from a persisted
 * shuffle bag of prize types and then a random prize from that category's list. The rolled prize
 * is shown in the drawer animation and held as pending. When the animation completes, the prize is
 * unlocked and the follow-up buttons appear. If the state exits first, the pending prize is
 * unlocked right away. The static lastRolledPrize keeps the latest roll after the pending slot
 * clears.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections.Generic;
using System;

public class WinPrizeStateUI : MonoBehaviour
{
	/// <summary>
	/// Set whenever a non-null prize becomes pending, and kept after the pending slot is cleared.
	/// </summary>
	public static WinPrizeStateUI.Prize lastRolledPrize
	{
		get;
		private set;
	}
	
	/// <summary>
	/// Each prize decides in its constructor whether it is a new unlock, and unlock applies its
	/// reward.
	/// </summary>
	public abstract class Prize
	{
		public bool isNewUnlock
		{
			get;
			protected set;
		}
		public abstract void unlock();
	}
	
	public class CharacterPrize : Prize
	{
		public CharacterData character;
		
		public static event Action characterUnlockedEvent;
		
		public CharacterPrize(CharacterData _character)
		{
			character = _character;
			// Captured once when the prize object is built, not rechecked at unlock time.
			isNewUnlock = !character.isUnlocked;
		}
		
		public override void unlock()
		{
			// The event fires on every unlock, including repeats of an already-owned character.
			if (characterUnlockedEvent != null)
				characterUnlockedEvent();
			
			// Only a new unlock changes and saves character data.
			if (isNewUnlock)
			{
				character.isUnlocked = true;
				CharacterSelector.save();
			}
		}
	}
	
	public class WeaponPrize : Prize
	{
		public WeaponID weaponID;
		
		public static event Action WeaponUnlockedEvent;
		
		public WeaponPrize(WeaponID _weaponID)
		{
			weaponID = _weaponID;
			WeaponData data = WeaponManager.getData(weaponID);
			isNewUnlock = !data.isOwned;
		}
		
		public override void unlock()
		{
			WeaponData data = WeaponManager.getData(weaponID);
			if (WeaponUnlockedEvent != null)
				WeaponUnlockedEvent();
			if (isNewUnlock)
			{
				data.isOwned = true;
				WeaponManager.save();
			}
		}
	}
	
	public class TokenPrize : Prize
	{
		public int tokenCount;
		
		public TokenPrize(int _tokens)
		{
			tokenCount = _tokens;
			// Tokens never count as a new unlock.
			isNewUnlock = false;
		}
		
		public override void unlock()
		{
			// Tokens are granted and saved on every unlock.
			TokenWallet.giveTokens(tokenCount);
			TokenWallet.save();
		}
	}
	
	/// <summary>
	/// The per-type counts add up to 7, and a saved bag is reused only when its length equals this
	/// total.
	/// </summary>
	const int SHUFFLEBAG_TOTAL = 7;
	const int SHUFFLEBAG_CHARACTERS = 2;
	const int SHUFFLEBAG_WEAPONS = 2;
	const int SHUFFLEBAG_TOKENS = 3;
	
	const string SHUFFLE_BAG_DATA_PATH = "PrizeBagData";

	[SerializeField] UIGrid grid;
	[SerializeField] DrawerAppearance drawerAnimation;
	
	#region UI State pre-rollup
	[Header("UI State pre-rollup")]
	[SerializeField] ValvorioButton winPrizeButton;
	#endregion
	
	#region UI State post-rollup
	[Header("UI State post-rollup")]
	[SerializeField] ValvorioButton playAsButton;
	[SerializeField] ValvorioButton rerollButton;
	[SerializeField] ValvorioButton backButton;
	/// <summary>
	/// FormerlySerializedAs keeps values serialized under the old field name characterNameLabel.
	/// </summary>
	[SerializeField] [FormerlySerializedAs("characterNameLabel")] ValvorioLabel prizeNameLabel;
	[SerializeField] CoinStream coinStream;
	[SerializeField] ParticleSystem tokenParticles;
	#endregion
	
	PrizeShuffleDataContainer prizeBagData;
	ShuffleBag<PrizeType> prizeShuffleBag;
	
	List<Prize> characterPrizes;
	List<Prize> weaponPrizes;
	List<Prize> tokenPrizes;
	
	/// <summary>
	/// Static backing field, so the pending prize is shared across all instances of this component.
	/// </summary>
	static Prize m_prizeWaitingForUnlock;
	private static Prize prizeWaitingForUnlock   // Tracks a prize we will unlock when the drawer finishes opening
	{
		get { return m_prizeWaitingForUnlock; }
		// A null assignment clears only the pending prize and leaves lastRolledPrize untouched.
		set 
		{
			if(value!=null)
				lastRolledPrize = value;
			m_prizeWaitingForUnlock = value;
		}
	}
	
	void Start()
	{
		// Removing each handler before adding it keeps this instance from holding duplicate
		// subscriptions.
		GameState.winPrizeState.enterStateEvent -= onEnter;
		GameState.winPrizeState.enterStateEvent += onEnter;
		GameState.winPrizeState.exitStateEvent -= onExit;
		GameState.winPrizeState.exitStateEvent += onExit;
		WinPrizeState.startRollingEvent -= onStartRolling;
		WinPrizeState.startRollingEvent += onStartRolling;
	}
	
	void OnDestroy()
	{
		// Runs onExit first so a prize still pending is unlocked before the handlers are removed.
		onExit();
		GameState.winPrizeState.enterStateEvent -= onEnter;
		GameState.winPrizeState.exitStateEvent -= onExit;
		WinPrizeState.startRollingEvent -= onStartRolling;
	}

	void onEnter()
	{
		showInitialButton();
		// A Forward event resets the screen to its pre-roll layout.
		EventManager.StartListening(ValvorioEvent.Forward, showInitialButton);
	}
	
	void onExit()
	{
		// Exiting mid-animation detaches the completion handler, so it cannot later run against a
		// cleared pending prize, then grants the prize at once.
		if (prizeWaitingForUnlock != null)
		{
			DrawerAppearance.animationCompleteEvent -= showButtonsRollComplete;
			prizeWaitingForUnlock.unlock();
			prizeWaitingForUnlock = null;
		}
		
		EventManager.StopListening(ValvorioEvent.Forward, showInitialButton);
	}
	
	void showInitialButton()
	{
		drawerAnimation.reset();
		NGUITools.SetActive(backButton.gameObject, true);
		NGUITools.SetActive(winPrizeButton.gameObject, true);
		NGUITools.SetActive(playAsButton.gameObject, false);
		NGUITools.SetActive(rerollButton.gameObject, false);
		prizeNameLabel.label.enabled = false;
		grid.repositionNow = true;
	}

	void showButtonsRollComplete()
	{
		// One-shot handler: it detaches itself on each roll completion.
		DrawerAppearance.animationCompleteEvent -= showButtonsRollComplete;
		
		NGUITools.SetActive(winPrizeButton.gameObject, false);
		NGUITools.SetActive(backButton.gameObject, true);
		
		// Reroll appears only when the coins cover PRIZE_COST; play-as is shown either way.
		if (PlayerGameData.activeInstance.coinWallet.coins >= PostGameStripe.PRIZE_COST)
		{
			NGUITools.SetActive(playAsButton.gameObject, true);
			NGUITools.SetActive(rerollButton.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(playAsButton.gameObject, true);
			NGUITools.SetActive(rerollButton.gameObject, false);
		}

		grid.repositionNow = true;
		prizeNameLabel.label.enabled = true;
		
		prizeWaitingForUnlock.unlock ();

		// Token prizes emit one particle per token, e.g. 3 particles for a 3-token prize.
		if (prizeWaitingForUnlock is TokenPrize)
			tokenParticles.Emit(((TokenPrize)prizeWaitingForUnlock).tokenCount);

		// Clearing the pending slot leaves lastRolledPrize pointing at this prize.
		prizeWaitingForUnlock = null;
	}
	
	/// <summary>
	/// The first call builds the prize lists and loads or creates the bag; later calls skip that
	/// setup and reuse both.
	/// </summary>
	Prize rollPrize()
	{
		if (prizeBagData == null)
		{
			int numLockedCharacters = CharacterSelector.freeUnlockableCharacters.Count;
			int numLockedWeapons = WeaponManager.normalWeapons.Count;
			// Matches the ten token entries below: three of 3 tokens, three of 2 and four of 1, so
			// a token roll gives 1 token 4 times in 10.
			int numLockedTokenSets = 10;
			// Generate the shuffle bag data if it doesn't exist.
			characterPrizes = new List<Prize>(numLockedCharacters);
			weaponPrizes = new List<Prize>(numLockedWeapons);
			tokenPrizes = new List<Prize>(numLockedTokenSets);
			
			// The lists are filled in reverse order, which has no effect on the random pick.
			for (int i = numLockedCharacters - 1; i > -1 ; --i)
			{
				characterPrizes.Add(new CharacterPrize(CharacterSelector.freeUnlockableCharacters[i]));
			}
			
			for (int i = numLockedWeapons - 1; i > -1 ; --i)
			{
				weaponPrizes.Add(new WeaponPrize(WeaponManager.normalWeapons[i]));
			}

			// Item chances:
			tokenPrizes.Add(new TokenPrize(3));
			tokenPrizes.Add(new TokenPrize(3));
			tokenPrizes.Add(new TokenPrize(3));
			tokenPrizes.Add(new TokenPrize(2));
			tokenPrizes.Add(new TokenPrize(2));
			tokenPrizes.Add(new TokenPrize(2));
			tokenPrizes.Add(new TokenPrize(1));
			tokenPrizes.Add(new TokenPrize(1));
			tokenPrizes.Add(new TokenPrize(1));
			tokenPrizes.Add(new TokenPrize(1));

			if (prizeBagData == null)
				prizeBagData = DataContainer.create<PrizeShuffleDataContainer>(SHUFFLE_BAG_DATA_PATH);

			// A missing bag, or one saved with a different length, is replaced by a fresh shuffled
			// bag of 2 character, 2 weapon and 3 token slots.
			if (prizeBagData.shuffleBag == null || prizeBagData.shuffleBag.Length != SHUFFLEBAG_TOTAL) // We haven't saved a bag yet, so generate, shuffle, save, and roll one.
			{
				prizeShuffleBag = new ShuffleBag<PrizeType>(4);
				prizeShuffleBag.Add(PrizeType.CharacterPrize, SHUFFLEBAG_CHARACTERS);
				prizeShuffleBag.Add(PrizeType.WeaponPrize, SHUFFLEBAG_WEAPONS);
				prizeShuffleBag.Add(PrizeType.TokenPrize, SHUFFLEBAG_TOKENS);
				prizeShuffleBag.shuffleAll();
			}
			else // We have a saved bag, so just roll one.
			{
				// Restores the saved order and cursor without reshuffling, so rolls continue the
				// same sequence across sessions.
				prizeShuffleBag = new ShuffleBag<PrizeType>(prizeBagData.shuffleBag.Length);
				prizeShuffleBag.cursorCurrent = prizeBagData.cursor;
				prizeShuffleBag.setDataNoShuffle(new List<PrizeType>(prizeBagData.shuffleBag));
			}
		}

		Prize rolledPrize = null;
		switch (prizeShuffleBag.getNext())
		{
		case PrizeType.CharacterPrize:
			rolledPrize = ArrayTools.getRandomFromList(characterPrizes);
			break;
		case PrizeType.WeaponPrize:
			rolledPrize = ArrayTools.getRandomFromList(weaponPrizes);
			break;
		// Any type not listed above falls through to a token prize.
		default:
		case PrizeType.TokenPrize:
			rolledPrize = ArrayTools.getRandomFromList(tokenPrizes);
			break;
		}		

		// The bag and cursor are saved after every roll, so a restart resumes the sequence instead
		// of repeating drawn types.
		prizeBagData.shuffleBag = prizeShuffleBag.getData().ToArray();
		prizeBagData.cursor = prizeShuffleBag.cursorCurrent;
		prizeBagData.save();

		return rolledPrize;
	}
	
	void onStartRolling()
	{
		NGUITools.SetActive(winPrizeButton.gameObject, false);
		NGUITools.SetActive(backButton.gameObject, false);
		
		// Assigning the pending prize also records it in lastRolledPrize.
		prizeWaitingForUnlock = rollPrize();
		
		if (prizeWaitingForUnlock is CharacterPrize)
		{
			CharacterPrize prizeChar = (CharacterPrize)prizeWaitingForUnlock;
			drawerAnimation.setVisualCharacter(prizeChar.character.name);
			prizeNameLabel.setText(prizeChar.character.displayName.ToUpperInvariant());
		}
		else if (prizeWaitingForUnlock is WeaponPrize)
		{
			WeaponPrize prizeWeapon = (WeaponPrize)prizeWaitingForUnlock;
			WeaponData data = WeaponManager.getData(prizeWeapon.weaponID);
			// Unity appends "(Clone)" to the names of instantiated objects; removing it gives the
			// name passed to the drawer.
			drawerAnimation.setVisualWeapon(data.name.Replace("(Clone)", string.Empty));
			prizeNameLabel.setText(data.displayName.ToUpperInvariant());
		}
		else if (prizeWaitingForUnlock is TokenPrize)
		{
			TokenPrize prizeTokens = (TokenPrize)prizeWaitingForUnlock;
			drawerAnimation.setVisualToken();
			int tokenCount = prizeTokens.tokenCount;
			prizeNameLabel.setText(StringTools.selectStringBasedOnCount(tokenCount, tokenCount + " TOKEN", tokenCount + " TOKENS"));
		}
		
		coinStream.playFromStart();
		// Remove-then-add keeps a single subscription; the drawer's completion event then triggers
		// the unlock and the button reveal.
		DrawerAppearance.animationCompleteEvent -= showButtonsRollComplete;
		DrawerAppearance.animationCompleteEvent += showButtonsRollComplete;
	}
}
