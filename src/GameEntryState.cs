/*
 * Pairs a starting GameState with the TopGameState category it belongs to, with ready-made pairs
 * for going straight to play, opening the menu, or jumping to the post-game screen.
 * GameInitialization stores DirectToPlay in designatedEntryState on the first launch and
 * DefaultToMenu after that.
 */
using UnityEngine;

public class GameEntryState
{
    /**
     * Initial state that the game is launched into
     */
    public static GameEntryState designatedEntryState;

    public GameState state;
    public GameState stateCategory;

    public static GameEntryState DirectToPlay
    {
        // Each access builds a new instance, so callers never share one.
        get
        {
            return new GameEntryState(GameState.playGameState, TopGameState.anyGameState);
        }
    }

    public static GameEntryState DefaultToMenu
    {
        get
        {
            return new GameEntryState(GameState.preGameState, TopGameState.anyMenuState);
        }
    }

    public static GameEntryState DebugToPostGame
    {
        get
        {
            return new GameEntryState(GameState.postGameState, TopGameState.anyMenuState);
        }
    }

    public GameEntryState(GameState _state, GameState _stateCategory)
    {
        state = _state;
        stateCategory = _stateCategory;
    }
}
