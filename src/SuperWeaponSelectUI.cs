/*
 * Builds the super weapon carousel. It loads every visual prefab from Resources, orders them by
 * sortingScore, and instantiates each one with a card prefab under the grid. It then initializes
 * the card host and stores it statically so centeredCard can reach the centered card.
 */
using UnityEngine;

public class SuperWeaponSelectUI : MonoBehaviour {

	public static SuperWeaponCard centeredCard {
		// Only valid after initialize has stored the host.
		get {  return staticCardHost.centermostCard.GetComponent<SuperWeaponCard>();  }
	}
	
	
	#region Properties
	
	const string VISUALS_PATH = "SuperWeaponVisuals";
	const string CARD_PREFAB_PATH = "SuperWeaponCard";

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
		SuperWeaponVisual visual;
		for (int i=lastIndex; i>-1; --i) {
			visual = unsortedLoadedCards[i].GetComponent<SuperWeaponVisual>();
			// Each sortingScore must be distinct and within 0 to length minus 1. With four
			// visuals, score 0 lands at index 3 and score 3 at index 0.
			cardsSortedInOrder[lastIndex - visual.sortingScore] = visual.gameObject;
		}
		unsortedLoadedCards = cardsSortedInOrder;
		cardsSortedInOrder = null;
		
		//Add to them to the grid
		GameObject cardWindow = Resources.Load<GameObject>(CARD_PREFAB_PATH);
		SuperWeaponCard card;
		// Walking from the end adds the score-0 visual to the grid first, so cards appear in
		// ascending score order.
		for (int i = length-1; i>-1; i--) {
			GameObject visualInstantiation = Instantiate(unsortedLoadedCards[i]);
			
			//Setup the visual
			visual = visualInstantiation.GetComponentInChildren<SuperWeaponVisual>();
			visual.name = visual.name.Replace("(Clone)", string.Empty);
			
			//Setup the card
			card = NGUITools.AddChild(gridGameObject, cardWindow).GetComponent<SuperWeaponCard>();
			card.name = card.name.Replace("Clone", visual.name);
			card.visual = visual;
			
			grid.AddChild(card.myTransform);
		}
		
		cardHost.initialize();

		staticCardHost = cardHost;
	}
	
	#endregion
	
}
