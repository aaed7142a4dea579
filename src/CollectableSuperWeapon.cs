/*
 * Starts the super-weapon power-up with the serialized weaponID, runs the base pickup, then
 * destroys this object.
 */
using UnityEngine;

public class CollectableSuperWeapon : PowerUpItem {

	[SerializeField] private WeaponID weaponID;
	public override void collect (GameObject _collector)
	{
		PowerupSuperWeapon.StartPowerUp (weaponID);
		base.collect (_collector);

        Destroy(this.gameObject);

    }
}
