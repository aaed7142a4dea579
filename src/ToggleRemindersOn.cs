public class ToggleRemindersOn : ToggleState
{
	protected override void applyLogic()
	{
	}
	
	public override bool isCurrentState()
	{
		return true;
	}
}
