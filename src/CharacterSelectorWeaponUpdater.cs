/*
 * Keeps exactly one weapon instance on a PlayerWeaponSelector that matches WeaponManager's
 * selected weapon, and replaces it whenever the selection event fires while this object is
 * enabled.
 */
using UnityEngine;

public class CharacterSelectorWeaponUpdater : MonoBehaviour 
{
	[SerializeField]
	private PlayerWeaponSelector weaponSelector;
	private Weapon currentWeapon;
	//---------------------------------------
	void Reset()
	{
		weaponSelector = GetComponentInChildren<PlayerWeaponSelector>();
	}
	//---------------------------------------
	void OnEnable () 
	{
		// Removing before adding ensures the handler is added only once after repeated enables,
		// and the direct call syncs a selection made while this object was disabled.
		WeaponManager.weaponSelectedEvent -= onWeaponSelection;
		WeaponManager.weaponSelectedEvent += onWeaponSelection;
		onWeaponSelection(WeaponManager.selectedWeapon);
    }
	//---------------------------------------
	void OnDisable()
	{
		WeaponManager.weaponSelectedEvent -= onWeaponSelection;
	}
	//---------------------------------------
	private void onWeaponSelection(WeaponID _weapon)
	{
		if(currentWeapon != null)
		{
			// Nothing is rebuilt when the selector already holds a weapon of this ID.
			if(weaponSelector.weaponID == _weapon)
				return;

			Destroy(currentWeapon.gameObject);
		}

		weaponSelector.weaponID = _weapon;

		currentWeapon = weaponSelector.addWeapon();
	}
}
