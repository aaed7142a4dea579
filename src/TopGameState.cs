/*
 * A singleton, found in the scene on first access, that holds the current GameState. initialize
 * enters the designated entry state's category. goToState exits the old state before entering the
 * new one, so the two states' listeners never overlap.
 */
using UnityEngine;

public class TopGameState : MonoBehaviour
{
	public static TopGameState m_Instance;

	public static TopGameState Instance {
		get {
			if (m_Instance == null) {
				m_Instance = GameObject.FindObjectOfType<TopGameState>();
			}
			return m_Instance;
		}
	}

	public GameState currentState;

	public static AnyMenuState anyMenuState = new AnyMenuState(GameStateID.AnyMenuState);
	public static AnyGameState anyGameState = new AnyGameState(GameStateID.AnyGameState);

	
	public static void initialize() {
		Instance.initalizeInstance();
	}

	void initalizeInstance() {
		currentState = GameEntryState.designatedEntryState.stateCategory;
		currentState.enter();
	}

	/// <summary>
	/// initialize must have run first, otherwise currentState is null here.
	/// </summary>
	public static void goToState(GameState _state) {
		Instance.currentState.exit();
		Instance.currentState = _state;
		Instance.currentState.enter();
	}
}
