/*
 * Builds the character carousel at runtime. It loads every prefab under the "CharacterSelectors"
 * resource folder and instantiates the CharacterSelectorModel found in each. For each model it
 * adds a card from the "CharacterCard" prefab under the grid and parents the model under the
 * card's modelParent. The card and its transform are stored in FocusedCharacter at the same index.
 * Cards are initialized only in a final pass, after every card exists and every reference is set.
 */
using UnityEngine;

public class CharacterSelectUI : MonoBehaviour
{
	private const string PATH_RESOURCES_CHARACTER_SELECTORS = "CharacterSelectors";
	private const string PATH_RESOURCES_CHARACTER_CARD = "CharacterCard";
	
	[SerializeField]
	private FocusedCharacter focusedCharacter;
	
	[SerializeField]
	private UIGrid grid;
	
	[SerializeField]
	private UIScrollView scrollView;
	
	[SerializeField]
	private UICenterOnChild centerer;
	
	void Reset()
	{
		focusedCharacter = GetComponentInChildren<FocusedCharacter>();
		grid = GetComponentInChildren<UIGrid>();
		scrollView = GetComponentInChildren<UIScrollView>();
	}

	[ContextMenu("initialize()")]
	public void initialize()
	{
		var gridGameObject = grid.gameObject;
		// The position of a prefab in this array becomes the character's index in characterCards
		// and in both FocusedCharacter arrays.
		var characterPrefabSelectorModels = Resources.LoadAll<GameObject>(PATH_RESOURCES_CHARACTER_SELECTORS);
		
		#region setup references

		var charactersCount = characterPrefabSelectorModels.Length;
		var characterModelPrefabs = new CharacterSelectorModel[charactersCount];
		for (int selectorIndex = charactersCount-1;  selectorIndex > -1;  --selectorIndex) {
			// Passing true also finds a model on an inactive child. A prefab with no model leaves
			// null here, and the Instantiate below then throws.
			characterModelPrefabs[selectorIndex] = characterPrefabSelectorModels[selectorIndex].GetComponentInChildren<CharacterSelectorModel>(true);
		}
		
		var characterCardPrefab = Resources.Load<GameObject>(PATH_RESOURCES_CHARACTER_CARD);
		
		var characterCards = new CharacterSelectorCard[charactersCount];
		
		focusedCharacter.cards = new CharacterSelectorCard[charactersCount];
		focusedCharacter.cardTransforms = new Transform[charactersCount];

		// maxIndex is the last valid index. With no prefabs it is -1, and every loop below runs
		// zero times.
		focusedCharacter.maxIndex = charactersCount-1;

		#endregion
		
		#region Instantiate and setup model + card pairs for each character
		CharacterSelectorCard characterCard;
		Transform characterCardTransform;
		CharacterSelectorModel characterSelectorModel;
		
		// Indexes run from last to first, so the grid receives the cards in reverse index order.
		for (int characterIndex = charactersCount-1;  characterIndex > -1;  --characterIndex) {
			characterSelectorModel = Instantiate<CharacterSelectorModel>(characterModelPrefabs[characterIndex]);
			// Removing "(Clone)" makes the model name match the prefab name. CharacterSelectorCard
			// compares poseModel.name with CharacterSelector.selectedCharacter and passes it to
			// CharacterSelector.select.
			characterSelectorModel.name = characterSelectorModel.name.Replace("(Clone)", string.Empty);

			characterCard = NGUITools.AddChild(gridGameObject, characterCardPrefab).GetComponent<CharacterSelectorCard>();
			characterCard.dataComponent = characterSelectorModel.GetComponent<CharacterDataComponent>();
			// Every "Clone" in the instantiated card name is replaced by the id's enum name, so
			// each card can be told apart in the hierarchy.
			characterCard.name = characterCard.name.Replace("Clone", characterCard.dataComponent.id.ToString());

			characterCard.poseModel = characterSelectorModel;
			
			characterCard.scrollView = scrollView;
			characterCard.centerer = centerer;

			characterCardTransform = characterCard.transform;
			grid.AddChild( characterCardTransform );
			characterCards[characterIndex] = characterCard;
			
			// Passing false, then resetting scale and position, puts the model at modelParent's
			// origin at unit scale, whatever the prefab's own transform was.
			characterSelectorModel.transform.SetParent(characterCard.modelParent, false);
			characterSelectorModel.transform.localScale = Vector3.one;
			characterSelectorModel.transform.localPosition = Vector3.zero;

			focusedCharacter.cards[characterIndex] = characterCard;
			focusedCharacter.cardTransforms[characterIndex] = characterCardTransform;
		}
		#endregion
		
		// This runs as a separate pass so that FocusedCharacter's arrays are completely filled
		// before any card subscribes to its event, draws itself or centers.
		for (int cardIndex = charactersCount-1;  cardIndex > -1;  --cardIndex) {
			characterCards[cardIndex].initialize();
		}
	}

}
