/*
 * Keeps the current score and a saved high score. Game start resets the score to 0, and each
 * broken door adds 1. On exit, a beaten high score is saved and the score is sent to the
 * leaderboard. initialize must run first, to load the high score once and hook the game events.
 */
using System;

	public static class GameScores
	{
		private const string SAVEKEY_HISCORE = "hiscore";

		private static IntContainer topScoreContainer;

		public static event Action highScoreChangedEvent;
		public static event Action scoreChangedEvent;
		public static int currentScore { get; private set; }
		public static int highscore { get; private set; }

		public static void initialize()
		{
			// Created and read only once; later calls keep the stored high score.
			if (topScoreContainer == null)
			{
				topScoreContainer = DataContainer.create<IntContainer>(SAVEKEY_HISCORE);
				highscore = topScoreContainer.data;
			}

			// Each handler is removed first so a repeat initialize does not double it.
			GameModule.gameStarting -= onEnterGame;
			GameModule.gameStarting += onEnterGame;


			GameModule.exitGame -= onExitGame;
			GameModule.exitGame += onExitGame;
			scoreChangedEvent -= onScoreChanged;
			scoreChangedEvent += onScoreChanged;
			NextRoomDoor.doorBroken -= onRoomEnter;
			NextRoomDoor.doorBroken += onRoomEnter;
		}

		public static void clearListeners()
		{
			scoreChangedEvent -= onScoreChanged;
			GameModule.gameStarting -= onEnterGame;
			NextRoomDoor.doorBroken -= onRoomEnter;
			GameModule.exitGame -= onExitGame;
		}

		private static void onEnterGame()
		{
			currentScore = 0;
			// Called without a null check; initialize subscribes onScoreChanged, and
			// clearListeners also unhooks this handler.
			scoreChangedEvent();
		}

		private static void onScoreChanged()
		{
		}


		public static void setHiScore(int _score)
		{
			highscore = _score;
			if (highScoreChangedEvent != null)
			{
				highScoreChangedEvent();
			}
			// The value is saved after listeners are told, so it persists across sessions.
			topScoreContainer.data = highscore;
			topScoreContainer.save();
		}


		private static void onExitGame()
		{
			// Only a strictly higher score is saved, but every exit sends the score to the
			// leaderboard.
			if (currentScore > highscore)
			{
				setHiScore(currentScore);
			}
			ValvorioLeaderBoards.sendScore(currentScore);
		}

		private static void onRoomEnter(NextRoomDoor _door)
		{
			// Each door broken counts as one point.
			currentScore++;
			scoreChangedEvent();
		}


	}
