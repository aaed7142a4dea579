/// <summary>
/// A toggle state that turns auto-attack on and is active while it is on.
/// </summary>
public class ToggleAutoAttackOn : ToggleState
{
	protected override void applyLogic()
	{
		PlayerCharacter.isAutoAttackEnabled = true;
	}
	
	public override bool isCurrentState()
	{
		return PlayerCharacter.isAutoAttackEnabled;
	}
}
