/*  A coin doubler changes all coin earn sources to double.
    It's not a monobehaviour so that it can be called from anywhere and does not depend on how the game is loaded - you don't need a precursor gameObject with this component on it for it to be initialized.
*/
using UnityEngine;
using System;

public static class CoinDoubler
{
    private const string SAVE_FILE_PATH = "CoinDoubler";
    static BoolContainer container;

    /// <summary>
    /// Loads its container lazily on first get or set, so it works before any scene object exists.
    /// </summary>
    public static bool isEnabled
	{
		get
		{
			if (container == null)
			{
				container = DataContainer.create<BoolContainer>(SAVE_FILE_PATH);
			}
			return container.data;
		}
		set
		{
			if (container == null)
			{
				container = DataContainer.create<BoolContainer>(SAVE_FILE_PATH);
			}
			
			// Saves and raises the event only when the value actually changes, so repeated sets
			// cost nothing.
			if (container.data != value)
			{
				container.data = value;
				container.save();
				
				if (doublerStateChangedEvent != null)
				{
					doublerStateChangedEvent();
				}
			}
		}
	}

    public static event Action doublerStateChangedEvent;
}
