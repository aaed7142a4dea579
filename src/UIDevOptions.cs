/*
 * Holds one persisted flag for hiding the UI in a bool container stored under a fixed key. Either
 * accessor creates the container on first use, and every write saves it at once.
 */
using UnityEngine;

public static class UIDevOptions
{
	private const string PATH = "isUIHidden";
	private static BoolContainer isUIHiddenContainer;

	public static bool isUIHidden
	{
		get
		{
			if (isUIHiddenContainer == null)
			{
				isUIHiddenContainer = DataContainer.create<BoolContainer>(PATH);
			}
			
			return isUIHiddenContainer.data;
		}
		set
		{
			if (isUIHiddenContainer == null)
			{
				isUIHiddenContainer = DataContainer.create<BoolContainer>(PATH);
			}
			isUIHiddenContainer.data = value;
			isUIHiddenContainer.save();
		}
	}
}
