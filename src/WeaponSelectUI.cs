/*
 * Builds the weapon select carousel and reports which card is nearest the centre. initialize
 * instantiates every prefab under the visuals path, adds a card for each to the grid, then hands
 * each card its visual, the scroll view and the centerer. While the object is enabled, a coroutine
 * keeps scanning the cards' x positions, stores the one closest to zero in the static
 * centermostCard and raises centermostCardChangedEvent whenever it changes.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Weapon select screen. Builds a card for every weapon visual and tracks the card nearest the
/// centre, as FocusedCharacter does for the character cards.
/// </summary>
public class WeaponSelectUI : MonoBehaviour {

	public static event Action centermostCardChangedEvent;

	public static WeaponCard centermostCard { get; private set; }

	#region Properties

	const string VISUALS_PATH = "WeaponVisuals";
	const string CARD_PREFAB_PATH = "WeaponCard";

	[SerializeField] UIGrid grid;
	[SerializeField] UIScrollView scrollView;
	[SerializeField] UICenterOnChild centerer;

	private WeaponCard[] cards = new WeaponCard[0];
	private int centermostIndexIterated;

	#endregion

	/// <summary>
	/// Raises the event without checking for a change, so listeners can refresh on demand.
	/// </summary>
	public static void forcedUpdateCenterMostCardEvent() {
		if (centermostCardChangedEvent != null) {
			centermostCardChangedEvent();
		}
	}

	#region Lifecycle

	[ContextMenu("initialize()")]
	public void initialize () {
		GameObject gridGameObject = grid.gameObject;
		GameObject[] loadedVisuals = Resources.LoadAll<GameObject>(VISUALS_PATH);
		GameObject cardWindow = Resources.Load<GameObject>(CARD_PREFAB_PATH);

		cards = new WeaponCard[loadedVisuals.Length];
		WeaponVisual[] visuals = new WeaponVisual[loadedVisuals.Length];
		for (int i = 0; i < loadedVisuals.Length; i++) {
			visuals[i] = Instantiate(loadedVisuals[i]).GetComponentInChildren<WeaponVisual>();
			visuals[i].name = visuals[i].name.Replace("(Clone)", string.Empty);

			cards[i] = NGUITools.AddChild(gridGameObject, cardWindow).GetComponent<WeaponCard>();
			cards[i].name = cards[i].name.Replace("Clone", visuals[i].name);
			grid.AddChild(cards[i].myTransform);
		}

		for (int i = 0; i < cards.Length; i++) {
			cards[i].initialize(visuals[i], scrollView, centerer);
		}
		centermostIndexIterated = 0;
	}

	void OnEnable () {
		StartCoroutine(checkClosestToCenter());
	}

	void OnDisable () {
		StopAllCoroutines();
	}

	#endregion

	private IEnumerator checkClosestToCenter () {
		while (true) {
			// The scan starts from the previous winner and uses strict less-than, so on a tie the
			// current card stays centred.
			for (int i = cards.Length - 1; i > -1; i--) {
				if (Mathf.Abs(cards[i].myTransform.position.x) < Mathf.Abs(cards[centermostIndexIterated].myTransform.position.x)) {
					centermostIndexIterated = i;
				}
			}
			// The event fires only when the centred card changes, not on every pass.
			if (cards.Length > 0 && cards[centermostIndexIterated] != centermostCard) {
				centermostCard = cards[centermostIndexIterated];
				forcedUpdateCenterMostCardEvent();
			}
			yield return ValvorioYielders.waitSecondsMini;
		}
	}
}
