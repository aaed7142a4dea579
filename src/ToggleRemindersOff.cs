public class ToggleRemindersOff : ToggleState
{
	protected override void applyLogic()
	{
	}
	
	public override bool isCurrentState()
	{
		return false;
	}
}
