public class ToggleAllCharactersReset : ToggleState
{
	protected override void applyLogic()
	{
		// Index 0 is never touched, and the named character keeps its unlock.
		for(int i= CharacterSelector.characters.Count-1; i > 0; i--)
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
