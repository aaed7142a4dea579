/*
 * Builds the upgrade shop carousel. It adds a coin doubler card first, then loads every upgrade
 * visual from Resources, orders the visuals by sortingScore, and pairs each instance with a card
 * prefab under the grid. Finally it initializes the card host and stores it statically for
 * centeredUpgradeCard.
 */
using UnityEngine;

public class UpgradeShopUI : MonoBehaviour {
	
	public static UpgradeCard centeredUpgradeCard {
		// Only valid after initialize has stored the host; the result is null if the centered card
		// has no UpgradeCard component.
		get {  return staticCardHost.centermostCard.GetComponent<UpgradeCard>();  }
	}
	
	
	#region Properties
	
	const string VISUALS_PATH = "UpgradeVisuals";
	const string CARD_PREFAB_PATH = "UpgradeCard";
	
	static SlideCardHost staticCardHost;
	
	public SlideCardHost cardHost;
	[SerializeField] UIGrid grid;
	[SerializeField] UIScrollView scrollView;
	[SerializeField] UICenterOnChild centerer;
	
	#endregion
	
	#region Lifecycle
	
	[ContextMenu("initialize()")]
	public void initialize () {
		GameObject gridGameObject = grid.gameObject;
		GameObject[] unsortedLoadedCards = Resources.LoadAll<GameObject>(VISUALS_PATH);
		int length = unsortedLoadedCards.Length;
		int lastIndex = length - 1;
		
		//Sort cards (Descending)
		grid.sorting = UIGrid.Sorting.None;
		GameObject[] cardsSortedInOrder = new GameObject[length];

		GameObject coinDoublerCardGO = Resources.Load<GameObject>("CoinDoublerCard");
		// The coin doubler card is added before any upgrade card, so it sits first in the grid.
		CoinDoublerCard coinDoublerCard = NGUITools.AddChild (gridGameObject, coinDoublerCardGO).GetComponent<CoinDoublerCard> ();
		coinDoublerCard.name = coinDoublerCard.name.Replace("Clone", string.Empty);
		grid.AddChild(coinDoublerCard.transform);
		for (int i=lastIndex; i>-1; --i) {
			UpgradeVisual visual = unsortedLoadedCards[i].GetComponent<UpgradeVisual>();
			// sortingScore values must be distinct and within 0 to length minus 1. With three
			// visuals, score 2 goes to index 0, and the loop below adds score 0 first.
			cardsSortedInOrder[lastIndex - visual.sortingScore] = visual.gameObject;
		}
		unsortedLoadedCards = cardsSortedInOrder;
		cardsSortedInOrder = null;
		
		//Add to them to the grid
		GameObject cardWindow = Resources.Load<GameObject>(CARD_PREFAB_PATH);
		for (int i = length-1; i>-1; i--) {
			GameObject visualInstantiation = Instantiate(unsortedLoadedCards[i]);
			
			//Setup the visual
			UpgradeVisual visual = visualInstantiation.GetComponentInChildren<UpgradeVisual>();
			visual.name = visual.name.Replace("(Clone)", string.Empty);
			
			//Setup the card
			UpgradeCard card = NGUITools.AddChild(gridGameObject, cardWindow).GetComponent<UpgradeCard>();
			card.name = card.name.Replace("Clone", visual.name);
			card.visual = visual;
			
			grid.AddChild(card.myTransform);
		}
		
		cardHost.initialize();
		
		staticCardHost = cardHost;
	}
	
	#endregion
	
}
