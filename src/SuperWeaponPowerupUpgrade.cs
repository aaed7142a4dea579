/// <summary>
/// Copies this upgrade's current level into the super-weapon duration for weaponID at Awake and on
/// each change, but only when that weapon is already a key.
/// </summary>
public class SuperWeaponPowerupUpgrade : UpgradeClass
{
    public WeaponID weaponID;

    protected override void Awake() {

        base.Awake();

        changed += onChanged;
        onChanged();
    }

    void onChanged() {

        if (PowerupSuperWeapon.durations.ContainsKey(weaponID)) {
            PowerupSuperWeapon.durations[weaponID] = currentLevel;
        }
    }
}
