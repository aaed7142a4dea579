/*
 * Shows only the visual for the selected super weapon and greys or clears it as super weapon
 * events fire. On enable, once the game is initialized, the matching entry becomes current and
 * starts greyed, and every other target is deactivated.
 */
using UnityEngine;
using System;

[System.Serializable]
public class WeaponVisualObject
{
	public WeaponID id;
	public SuperWeaponVisual target;
}
public class WeaponGraphicsSelector : MonoBehaviour
{
	public WeaponVisualObject[] visuals;
	private SuperWeaponVisual current;
	void Awake()
	{
		SuperWeaponButton.superWeaonReady += onSuperWeaponReady;
		SuperWeaponButton.superWeaponEnded += onSuperWeaponEnd;
		gameObject.setLayerRecursive(gameObject.layer);
	}

	void OnDestroy()
	{
		SuperWeaponButton.superWeaonReady -= onSuperWeaponReady;
		SuperWeaponButton.superWeaponEnded -= onSuperWeaponEnd;
	}

	/// <summary>
	/// Does nothing until OnEnable has picked a current visual.
	/// </summary>
	private void onSuperWeaponReady()
	{
		if (current != null)
			current.displayClearly();
	}

	private void onSuperWeaponEnd()
	{
		if (current != null)
			current.displayGreyed();
	}

	void OnEnable()
	{
		// Before initialization nothing changes, so current keeps its previous value or stays
		// null.
		if (GameInitialization.isInitialized)
		{
			for (int i = 0; i < visuals.Length; i++)
			{
				if (visuals[i].id == SuperWeaponManager.selectedSuper)
				{
					current = visuals[i].target;
					current.displayGreyed();
				}
				visuals[i].target.gameObject.SetActive(visuals[i].id == SuperWeaponManager.selectedSuper);
			}
		}
	}
}
