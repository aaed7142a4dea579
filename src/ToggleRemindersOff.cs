/// <summary>
/// A toggle state that turns reminders off and is active while they are off.
/// </summary>
public class ToggleRemindersOff : ToggleState
{
	protected override void applyLogic()
	{
		ReminderOptions.areRemindersOff = true;
	}
	
	public override bool isCurrentState()
	{
		return ReminderOptions.areRemindersOff;
	}
}
