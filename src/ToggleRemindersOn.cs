/// <summary>
/// A toggle state that turns reminders on and is active while they are on.
/// </summary>
public class ToggleRemindersOn : ToggleState
{
	protected override void applyLogic()
	{
		ReminderOptions.areRemindersOff = false;
	}
	
	public override bool isCurrentState()
	{
		return !ReminderOptions.areRemindersOff;
	}
}
