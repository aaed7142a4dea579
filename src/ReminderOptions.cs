/// <summary>
/// Holds the player's reminders choice in a container stored under the key in PATH. A new
/// container reads false, so reminders start on.
/// </summary>
public static class ReminderOptions
{
	private const string PATH = "areRemindersOff";
	private static BoolContainer areRemindersOffContainer;

	public static bool areRemindersOff
	{
		get
		{
			// Created lazily on first read or write.
			if (areRemindersOffContainer == null)
			{
				areRemindersOffContainer = DataContainer.create<BoolContainer>(PATH);
			}
			
			return areRemindersOffContainer.data;
		}
		set
		{
			if (areRemindersOffContainer == null)
			{
				areRemindersOffContainer = DataContainer.create<BoolContainer>(PATH);
			}
			areRemindersOffContainer.data = value;
			// Saved on every write so the choice persists.
			areRemindersOffContainer.save();
		}
	}
}
