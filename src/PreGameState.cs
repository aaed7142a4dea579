/***********************************

  *Subsystems entered
	MainMenu

  *Subsystems Exited
	MainMenu

 ***********************************/

using UnityEngine;

public class PreGameState : GameState
{
	public PreGameState(GameStateID _id)
		: base(_id)
	{
	}

	/// <summary>
	/// Main menu listeners for Play, Back, Options and CharacterSelect; exit removes the same four.
	/// </summary>
	public override void enter()
	{
		EventManager.StartListening(ValvorioEvent.Play, toPlay);
		EventManager.StartListening(ValvorioEvent.Back, promptToQuit);
		EventManager.StartListening(ValvorioEvent.Options, toOptions);
		EventManager.StartListening(ValvorioEvent.CharacterSelect, toCharacterSelect);

		base.enter();
	}

	public override void exit()
	{
		EventManager.StopListening(ValvorioEvent.Play, toPlay);
		EventManager.StopListening(ValvorioEvent.Back, promptToQuit);
		EventManager.StopListening(ValvorioEvent.Options, toOptions);
		EventManager.StopListening(ValvorioEvent.CharacterSelect, toCharacterSelect);

		base.exit();
	}

	/// <summary>
	/// ValvorioGame commits the PreGame to Play change at once, without waiting for the fill
	/// transition.
	/// </summary>
	private void toPlay()
	{
		ValvorioGame.goToState(GameState.playGameState);
	}

	private void toOptions()
	{
		ValvorioGame.goToState(GameState.optionsState);
	}

	private void toCharacterSelect()
	{
		ValvorioGame.goToState(GameState.characterSelectState);
	}

	/// <summary>
	/// Back opens a confirm dialog; only the positive button quits, and the message is picked at
	/// random from three.
	/// </summary>
	private void promptToQuit()
	{
		// PITA runtime constant...

		int STRING_COUNT_SCRIPT = 3;

		ValvorioDialog dialog = new ValvorioDialog("UI-Icon-Check", "CANCEL");
		dialog.positiveEvent += quit;

		string[] randomStringArry = new string[STRING_COUNT_SCRIPT];
		randomStringArry[0] = "Back to work?";
		randomStringArry[1] = "Giving up?";
		randomStringArry[2] = "Are you leaving?";

		dialog.show("EXIT GAME", ArrayTools.getRandomFromArray(randomStringArry));
	}

	private void quit()
	{
		// Application.Quit closes the built player; it is ignored in the Unity editor.
		Application.Quit();
	}
}
