/// <summary>
/// A toggle state that locks every character except the one named Salaryman, saves, and counts as
/// active when the selector reports default unlock states.
/// </summary>
public class ToggleAllCharactersReset : ToggleState
{
	protected override void applyLogic()
	{
		// The named character keeps its unlock.
		for(int i= CharacterSelector.characters.Count-1; i > -1; i--)
		{
			if(CharacterSelector.characters[i].name != "Salaryman")
			{
				CharacterSelector.characters[i].isUnlocked = false;
			}
		}
		CharacterSelector.save();
		UnityEngine.Debug.Log("RESET ALL UNLOCKS");
	}
	
	public override bool isCurrentState()
	{
		return CharacterSelector.areAllCharactersAtDefaultUnlockStates;
	}
}
