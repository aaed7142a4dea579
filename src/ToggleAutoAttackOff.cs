/// <summary>
/// A toggle state that turns auto-attack off and is active while it is off.
/// </summary>
public class ToggleAutoAttackOff : ToggleState
{
	protected override void applyLogic()
	{
		PlayerCharacter.isAutoAttackEnabled = false;
	}
	
	public override bool isCurrentState()
	{
		return !PlayerCharacter.isAutoAttackEnabled;
	}
}
