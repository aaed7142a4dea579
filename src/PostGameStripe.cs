/*
 * Fills a three-slot grid with promotional stripes after a game, choosing from seven Stripe
 * objects by priority and readiness. Each Stripe wraps a widget, reports through isReady whether
 * its offer applies right now, and performs its action in open. initialize builds the set, hooks
 * cooldown reduction to every menu-state entry and fills the grid. OnEnable drops stripes that are
 * no longer ready and refills any freed slots. The list of shown stripes is static and shared,
 * while the full set, the widgets and the grid belong to each instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PostGameStripe : MonoBehaviour
{
	/// <summary>
	/// The base stripe is always ready, costs one slot and has a cooldown counted in
	/// reduceCooldowns calls; subclasses override isReady and open.
	/// </summary>
	public class Stripe
	{
		public int slotCost = DEFAULT_SLOT_COST;
		public int cooldownLength = DEFAULT_COOLDOWN;
		/// <summary>
		/// This is set when the stripe joins the grid, so the next reduceCooldowns starts a full
		/// cooldown instead of decrementing.
		/// </summary>
		public bool isRecentlyAdded;
		protected UIGrid grid;
		protected int m_priorityScore;
		protected int m_cooldownLeft;
		protected GameObject m_tweenWidget;
		protected Transform m_tweenTransform;
		protected Transform m_outerTransform;

		public Stripe(GameObject _widget, UIGrid _grid)
		{
			m_tweenWidget = _widget;
			m_tweenTransform = _widget.transform;
			// The parent is the transform the grid holds, while the widget itself is what slides
			// inside it.
			m_outerTransform = m_tweenTransform.parent;
			grid = _grid;
			// The widget must contain at least one StripeButton, including inactive ones, and the
			// first one found is pointed back at this stripe.
			StripeButton sButton = m_tweenWidget.GetComponentsInChildren<StripeButton>(true)[0];
			sButton.logic = this;
		}

		public virtual int priorityScore
		{
			get{return m_priorityScore;}
			set{m_priorityScore = value;}
		}

		public virtual int cooldownLeft
		{
			get{return m_cooldownLeft;}
			set{m_cooldownLeft = value;}
		}

		public virtual GameObject tweenWidget
		{
			get{return m_tweenWidget;}
		}

		public Transform tweenTransform
		{
			get
			{
				if(m_tweenTransform == null)
				{
					m_tweenTransform = tweenWidget.transform;
				}
				return m_tweenTransform;
			}
		}

		public Transform outerTransform
		{
			get
			{
				if(m_outerTransform == null)
				{
					m_outerTransform = tweenTransform.parent;
				}
				return m_outerTransform;
			}
		}

		public virtual bool isReadyCooldown
		{
			get
			{
				// A counter of zero or below means ready; with cooldownLength 2, the call that
				// starts the cooldown sets 2, the next sets 1, and the one after sets 0, when the
				// stripe may return.
				return cooldownLeft < 1;
			}
		}

		public virtual bool isReady
		{
			get
			{
				return true;
			}
		}

		public virtual void addToGrid()
		{
			isRecentlyAdded = true;
			// The outer transform, not the sliding widget, becomes the grid child.
			grid.AddChild(outerTransform);
		}

		public virtual void triggerCooldown()
		{
			isRecentlyAdded = false;
			cooldownLeft = cooldownLength;
		}
		
		public void tweenIn(float _delay)
		{
			Vector3 endPosition = Vector3.zero;
			// The widget slides from entryPositionRelative, 2048 units left, to local zero in its
			// slot over STRIPE_TWEEN_DURATION once _delay has passed.
			Vector3 startPosition = endPosition + entryPositionRelative;
		
			// Placing the widget at the start now keeps it there during the delay rather than
			// where it last stood.
			tweenTransform.localPosition = startPosition;
			TweenPosition slideIn = TweenPosition.Begin(tweenWidget, STRIPE_TWEEN_DURATION, endPosition);
			slideIn.from = startPosition;
			slideIn.to = endPosition;
			slideIn.delay = _delay;
		}

		public virtual void open()
		{

		}
	}

	public class FreeGiftStripe : Stripe
	{
		public FreeGiftStripe(GameObject _widget, UIGrid _grid) : base(_widget, _grid)
		{

		}

		public override bool isReady
		{
			get
			{
				return FreeGiftState.isFreeGiftAvailable;
			}
		}

		public override void open()
		{
			EventManager.TriggerEvent(ValvorioEvent.FreeGift);
		}
	}

	public class TimeUntilFreeGiftStripe : Stripe
	{
		public TimeUntilFreeGiftStripe(GameObject _widget, UIGrid _grid) : base(_widget, _grid)
		{

		}

		public override bool isReady
		{
			get
			{
				// This is ready exactly when the free gift is not yet available, which is the
				// opposite of FreeGiftStripe.
				if(FreeGiftState.isFreeGiftAvailable)
				{
					return false;
				}
				return true;
			}
		}

		public override void open()
		{
			
		}
	}
	
	public class WinPrizeStripe : Stripe
	{
		public WinPrizeStripe(GameObject _widget, UIGrid _grid) : base(_widget, _grid)
		{
			
		}
		
		public override bool isReady
		{
			get
			{
				// This is ready at 100 coins or more; CoinsMissingForPrizeStripe covers every
				// lower count.
				return PlayerGameData.activeInstance.coinWallet.coins >= PRIZE_COST;
			}
		}

		public override void open()
		{
			EventManager.TriggerEvent(ValvorioEvent.WinPrize);
		}
	}
	
	public class CoinsMissingForPrizeStripe : Stripe
	{
		private ValvorioLabel label;

		public CoinsMissingForPrizeStripe(GameObject _widget, UIGrid _grid) : base(_widget, _grid)
		{
			label = _widget.GetComponentInChildren<StripeButton>().dynamicLabel;
		}
		
		public override bool isReady
		{
			get
			{
				if(PlayerGameData.activeInstance.coinWallet.coins < PRIZE_COST)
				{
					// Checking readiness also writes the shortfall to the label; for example, 73
					// coins shows 27.
					label.setText( (PRIZE_COST-PlayerGameData.activeInstance.coinWallet.coins).ToString() );
					return true;
				}
				return false;
			}
		}

		public override void open()
		{
			
		}
	}
	
	public class RateGameStripe : Stripe
	{
		public RateGameStripe(GameObject _widget, UIGrid _grid) : base(_widget, _grid)
		{
			
		}
		
		public override void open()
		{
			ValvorioGame.goToState(GameState.rateGameState, false, true);
		}
		
		public override bool isReady
		{
			get
			{
				return ValvorioUniRate.isReadyToAskForRating;
			}
		}
	}
	
	public class FreeTrialStripe : Stripe
	{
		public FreeTrialStripe(GameObject _widget, UIGrid _grid) : base(_widget, _grid)
		{
			
		}

		public override void open()
		{
			EventManager.TriggerEvent(ValvorioEvent.CharacterTrial);
		}
	}
	
	public class EarnCoinsStripe : Stripe
	{	
		private const int AD_DISPLAY_INTERVAL_MINUTES = 25;
		private const string COOLDOWN_SAVE = "adCooldown";
		
		private DateTimer cooldownTimer;

		public EarnCoinsStripe(GameObject _widget, UIGrid _grid) : base(_widget, _grid)
		{
			cooldownTimer = DateTimer.create();
			cooldownTimer.load(COOLDOWN_SAVE);
		}

		private void resetTimer()
		{
			// Each open restarts a 25-minute timer and saves it under COOLDOWN_SAVE, the key the
			// constructor loads from.
			cooldownTimer.setTimer(new TimeSpan(0,AD_DISPLAY_INTERVAL_MINUTES,0), null);
			cooldownTimer.save();
		}
		
		public override bool isReady
		{
			get
			{
				// Both the elapsed timer and a preloaded ad are required.
				return cooldownTimer.isElapsed && ValvorioAdSystem.hasAdPreloaded();
			}
		}

		public override void open()
		{
			EventManager.TriggerEvent(ValvorioEvent.EarnCoin);
			resetTimer();
		}
	}
	
	public class InterstitialCountdownStripe : Stripe
	{
		private ValvorioLabel label;
		
		public InterstitialCountdownStripe(GameObject _widget, UIGrid _grid) : base(_widget, _grid)
		{
		    label = _widget.GetComponentInChildren<StripeButton>().dynamicLabel;
		}
		
		public override bool isReady
		{
			get
			{
				int count = InterstitialAdState.roundsUntilAd;
				// The readiness check also refreshes the label with the rounds left, while
				// visibility depends only on the player never having made a purchase.
				label.setText( StringTools.selectStringBasedOnCount(count, "AD: "+count+" PLAY", "AD: "+count+" PLAYS", "AD: NEXT PLAY") );
				return !ValvorioUnibillStore.hasPlayerMadeAnyPurchasesEver();
			}
		}
		
		public override void open()
		{
			// Only the positive answer leads anywhere: it goes to character select.
			ValvorioDialog dialog = new ValvorioDialog("BUY", "NEVERMIND");
			dialog.positiveEvent -= goToCharacterSelect;
			dialog.positiveEvent += goToCharacterSelect;
			dialog.show("SPECIAL OFFER", "BUY ANY CHARACTER, WEAPON OR THE COIN DOUBLER TO PLAY WITHOUT ADS!");

		}
		
		private void goToCharacterSelect()
		{
			ValvorioGame.goToState(GameState.characterSelectState, true, false);
		}
	}
	
	public const float STRIPE_TWEEN_DURATION = 0.25f;
	public const float STRIPE_TWEEN_INCREMENTAL_DELAY = 0.2f;
	
	/// <summary>
	/// This is the coin threshold for both prize stripes, and it is also reused as the ad countdown
	/// stripe's priority.
	/// </summary>
	public const int PRIZE_COST = 100;
	
	private const int SLOT_COUNT = 3; // How many can be on at once. Change layout if this is changed.
	private const int DEFAULT_SLOT_COST = 1; // How many slots a stripe uses by default.
	private const int DEFAULT_COOLDOWN = 4; // How many rounds a stripe is on cooldown before it can reappear.
	
	/// <summary>
	/// These are the stripes currently in the grid; the list is static, so every instance shares it
	/// and each initialize replaces it.
	/// </summary>
	private static List<Stripe> stripes;

	/// <summary>
	/// The parking spot at x = 160 * 12 = 1920 local units holds the widgets of stripes that are
	/// not shown.
	/// </summary>
	private static Vector3 hiddenPositionLocal;
	private static Vector3 entryPositionRelative;
	
	[SerializeField] private UIGrid grid;
	[SerializeField] private GameObject trialWidget;
	[SerializeField] private GameObject giftWidget;
	[SerializeField] private GameObject timeUntilGiftWidget;
	[SerializeField] private GameObject prizeWidget;
	[SerializeField] private GameObject coinsToGoWidget;
	[SerializeField] private GameObject earnCoinsWidget;
	[SerializeField] private GameObject rateGameWidget;
	[SerializeField] private GameObject interstitialCountdownWidget;
	private List<Transform> allWidgetTransforms;
	private List<Stripe> allStripes;
	
	private void Awake()
	{
		initialize();
	}

	/// <summary>
	/// Sums slotCost over the shown stripes, which with default costs equals their count.
	/// </summary>
	private int countStripeCostUsed()
	{
		int costUsed = 0;
		for(int i = stripes.Count-1;i>-1;--i)
		{
			costUsed += stripes[i].slotCost;
		}
		return costUsed;
	}

	private void OnEnable()
	{
		List<Transform> gridChildren = grid.GetChildList();
		// Stripes that stopped being ready or are cooling down are dropped first, and a refill
		// runs only if slots are free; for example, three shown with one dropped leaves 1 slot.
		checkAndRemoveInvalid(ref gridChildren);
		int slotCostUsed = countStripeCostUsed();
		int emptySlotsLeft = SLOT_COUNT - slotCostUsed;
		if(emptySlotsLeft > 0)
		{
			fillWithPickedStripes(gridChildren);
		}
	}
	
	/// <summary>
	/// Walks the full set backwards, and each shown stripe that fails isReady or isReadyCooldown is
	/// parked and dropped; returns how many were removed.
	/// </summary>
	private int checkAndRemoveInvalid(ref List<Transform> _gridChildren)
	{
		int removeCount = 0;
		for(int i = allStripes.Count-1; i>-1; --i)
		{
			Stripe stripe = allStripes[i];
			
			if(stripes.Contains(stripe))
			{
				if(!stripe.isReady || !stripe.isReadyCooldown)
				{				
					if(stripe is TimeUntilFreeGiftStripe)
					{
						// The countdown stripe subscribes to the gift timer while it is shown, so
						// it must unsubscribe when it leaves.
						PlayerGameData.activeInstance.freeGiftTimer.elapsedEvent -= checkForFreeGiftCompletion;
					}
					
					removeStripe(stripe, ref _gridChildren);
					
					stripes.Remove(stripe);
					
					++removeCount;
				}
			}
		}	
		
		return removeCount;
	}
	
	private void initialize()
	{
		Stripe iadCounter = new InterstitialCountdownStripe(interstitialCountdownWidget, grid);
		// Higher priorityScore is tried first: 100 for the ad countdown, 50 for the gift, 40 for
		// the prize, 25 for the gift timer and coins missing, and 10 for earn coins and rating.
		iadCounter.priorityScore = PRIZE_COST;
		iadCounter.cooldownLength = 0;

		Stripe gift = new FreeGiftStripe(giftWidget, grid);
		gift.priorityScore = 50;
		gift.cooldownLength = 0;

		Stripe timeUntilGift = new TimeUntilFreeGiftStripe(timeUntilGiftWidget, grid);
		timeUntilGift.priorityScore = 25;
		// Cooldowns: 0 keeps the countdown, gift and prize stripes eligible, 2 and 1 apply here
		// and below, and earn coins and rating keep the default 4.
		timeUntilGift.cooldownLength = 2;

		Stripe winPrize = new WinPrizeStripe(prizeWidget, grid);
		winPrize.priorityScore = 40;
		winPrize.cooldownLength = 0;

		Stripe coinsMissing = new CoinsMissingForPrizeStripe(coinsToGoWidget, grid);
		coinsMissing.priorityScore = 25;
		coinsMissing.cooldownLength = 1;

		Stripe goldRush = new EarnCoinsStripe(earnCoinsWidget, grid);
		goldRush.priorityScore = 10;
		
		Stripe reminder = new RateGameStripe(rateGameWidget, grid);
		reminder.priorityScore = 10;

		// Configs
		hiddenPositionLocal = new Vector3(160 * 12, 0, 0);
		// Added to local zero in tweenIn, so every stripe slides in from x -2048.
		entryPositionRelative = new Vector3(-2048, 0, 0);
		
		allStripes = new List<Stripe>();
		stripes = new List<Stripe>(5);
		
		allStripes.Add(iadCounter);
		allStripes.Add(gift);
		allStripes.Add(timeUntilGift);
		allStripes.Add(winPrize);
		allStripes.Add(coinsMissing);
		allStripes.Add(goldRush);
		allStripes.Add(reminder);
		
		allWidgetTransforms = new List<Transform>();
		allWidgetTransforms.Add(iadCounter.tweenTransform);
		allWidgetTransforms.Add(gift.tweenTransform);
		allWidgetTransforms.Add(timeUntilGift.tweenTransform);
		allWidgetTransforms.Add(winPrize.tweenTransform);
		allWidgetTransforms.Add(coinsMissing.tweenTransform);
		allWidgetTransforms.Add(goldRush.tweenTransform);
		allWidgetTransforms.Add(reminder.tweenTransform);

		// Runs on every menu-state entry and once now, before resetStripes fills the grid.
		TopGameState.anyMenuState.enterStateEvent -= reduceCooldowns;
		TopGameState.anyMenuState.enterStateEvent += reduceCooldowns;
		
		reduceCooldowns();
		resetStripes();
	}
	
	/// <summary>
	/// Stripes added since the last call start their full cooldown, and others count down to zero.
	/// A shown stripe with cooldownLength 4 is parked at once but stays in the shown list until
	/// OnEnable removes it, while one with 0 stays visible. Stripes that are still valid replay
	/// their slide-in, staggered 0.2 s by index, so index 2 waits 0.4 s.
	/// </summary>
	private void reduceCooldowns()
	{
		Stripe stripe;
		
		for(int i=0, m=allStripes.Count; i<m; ++i)
		{
			stripe = allStripes[i];
			
			if(stripe.isRecentlyAdded)
			{
				stripe.triggerCooldown();
			}
			else if(stripe.cooldownLeft > 0) 
			{
				--stripe.cooldownLeft;
			}
		}
		
		for(int i=0, m=stripes.Count; i<m; ++i)
		{
			stripe = stripes[i];
			if(!stripe.isReady || !stripe.isReadyCooldown)
			{
				moveTo(stripe.tweenTransform, hiddenPositionLocal);
			}
			else
			{
				stripe.tweenIn(i * STRIPE_TWEEN_INCREMENTAL_DELAY);
			}
		}
	}
	
	/// <summary>
	/// The outer transform is reparented to this object only if it was in the given child list, and
	/// the widget is always parked; callers still remove the stripe from the shown list.
	/// </summary>
	private void removeStripe(Stripe _stripe, ref List<Transform> _childList)
	{
		if(_childList.Remove(_stripe.outerTransform))
		{
			_stripe.outerTransform.parent = transform;
		}
		moveTo(_stripe.tweenTransform, hiddenPositionLocal);
	}
	
	/// <summary>
	/// Moves every grid child out to this object, parks all seven widgets, repositions the empty
	/// grid and refills it from scratch.
	/// </summary>
	private void resetStripes()
	{
		List<Transform> carry = grid.GetChildList();
		int clearCount = carry.Count - 1;
		for(int i=clearCount; i>-1; --i)
		{
			carry[i].transform.parent = transform;
		}
		carry.Clear();
	
		Transform widgetTransform;
		for(int i=allWidgetTransforms.Count-1; i>-1; --i)
		{
			widgetTransform = allWidgetTransforms[i];
			moveTo(widgetTransform, hiddenPositionLocal);
		}
		
		grid.Reposition();

		fillWithPickedStripes(carry);
	}
	
	private void fillWithPickedStripes(List<Transform> _children)
	{
		// Shuffling before the descending priority sort varies the order among stripes with equal
		// scores.
		allStripes = ArrayTools.shuffle(allStripes);
		
		allStripes.Sort(compareStripesByPriority);

		Stripe stripe = null;
		
		int slotCostUsed = countStripeCostUsed();
		// Slots left after the shown stripes; for example, one shown default stripe leaves 2.
		int emptySlotsLeft = SLOT_COUNT - slotCostUsed;

		List<Stripe> addedStripes = new List<Stripe>(emptySlotsLeft);

		for(int i=0, m = allStripes.Count; i<m; ++i)
		{
			stripe = allStripes[i];
			// A stripe is taken if it fits, is not already shown, is ready and is off cooldown;
			// the walk stops once no slot is left.
			if(emptySlotsLeft >= stripe.slotCost && !stripes.Contains(stripe) && stripe.isReady && stripe.isReadyCooldown)
			{
				
				emptySlotsLeft -= stripe.slotCost;
				stripe.addToGrid();
				stripes.Add(stripe);
				addedStripes.Add(stripe);
				if(stripe is TimeUntilFreeGiftStripe)
				{
					// The countdown stripe listens for the gift timer so it can be swapped out as
					// soon as the timer elapses.
					PlayerGameData.activeInstance.freeGiftTimer.elapsedEvent -= checkForFreeGiftCompletion;
					PlayerGameData.activeInstance.freeGiftTimer.elapsedEvent += checkForFreeGiftCompletion;
				}
			}
			
			if(emptySlotsLeft < 1)
			{
				break;

			}
		}
		
		// Repositioning first places the new slots, then new stripes slide in after those already
		// shown.
		grid.Reposition();
		for(int count=addedStripes.Count, index=0; index<count; ++index)
		{
			stripe = addedStripes[index];
			// Delay is (index + 1 + slotCostUsed) * 0.2; for example, with one slot used, the
			// first new stripe waits 0.4 s.
			stripe.tweenIn( (index + 1 + slotCostUsed) * STRIPE_TWEEN_INCREMENTAL_DELAY);
		}
	}
	
	/// <summary>
	/// Runs when the gift timer elapses: it unsubscribes, finds the countdown stripe in the full
	/// set, takes it out of the grid and the shown list, and refills the freed slot from the full
	/// set.
	/// </summary>
	private void checkForFreeGiftCompletion()
	{
		PlayerGameData.activeInstance.freeGiftTimer.elapsedEvent -= checkForFreeGiftCompletion;
		List<Transform> gridChildren = grid.GetChildList();

		Stripe timeUntilFreeGift = null;
		for(int i=allStripes.Count-1; i>-1; --i)
		{
			if(allStripes[i] is TimeUntilFreeGiftStripe)
			{
				timeUntilFreeGift = allStripes[i];
				break;
			}
		}
		
		removeStripe(timeUntilFreeGift, ref gridChildren);
		stripes.Remove(timeUntilFreeGift);
		fillWithPickedStripes(gridChildren);
	}
	
	// Stripes
	private static int compareStripesByPriority(Stripe _stripeA, Stripe _stripeB)
	{
		// Comparing B to A gives descending order, so 50 sorts before 25.
		return _stripeB.priorityScore.CompareTo(_stripeA.priorityScore);
	}

	// Tween
	private static void moveTo(Transform _target, Vector3 _destination)
	{
		_target.localPosition = _destination;
	}
}
