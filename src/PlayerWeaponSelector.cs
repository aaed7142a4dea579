/*
 * Attaches a melee weapon model to the character. addWeapon resolves the weapon bone, destroys any
 * previous model, maps weaponID to a Resources path under MeleeWeapons/ and instantiates that
 * prefab as a child of the bone. The model takes the bone's layer, and the Weapon component found
 * in it, or null, is returned. WeaponManager's weapon lists must be built before addWeapon runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerWeaponSelector : MonoBehaviour
{	
	/// <summary>
	/// Read by addWeapon and replaced with BatBaseball when WeaponManager lists it as neither a
	/// normal nor a super weapon.
	/// </summary>
	public WeaponID weaponID;	
	
	/// <summary>
	/// Parent for spawned weapons; if unassigned, findWeapon fills it from a WeaponBone component.
	/// </summary>
	public GameObject weaponBone;
	
	/// <summary>
	/// The model currently attached, destroyed and replaced on each addWeapon call.
	/// </summary>
	private GameObject weaponObject;
		
	public const string WEAPON_DIRECTORY = "MeleeWeapons/";
    public static readonly string BAT_BASEBALL = WEAPON_DIRECTORY + "BatBaseball";
    public static readonly string BAT_ALUMINUM = WEAPON_DIRECTORY + "BatAluminum";
    public static readonly string BAT_NERF = WEAPON_DIRECTORY + "BatNerf";
    public static readonly string BAT_CRICKET = WEAPON_DIRECTORY + "BatCricket";
    public static readonly string FLOORMACHINE = WEAPON_DIRECTORY + "FloorMachine";
    public static readonly string MORNINGSTAR = WEAPON_DIRECTORY + "MorningStar";
    public static readonly string HAMMER = WEAPON_DIRECTORY + "Hammer";
    public static readonly string HAMMER_NUKE = WEAPON_DIRECTORY + "HammerNuke";
    public static readonly string GOLFCLUB = WEAPON_DIRECTORY + "GolfClub";
    public static readonly string HOCKEYSTICK = WEAPON_DIRECTORY + "Hockeystick";
    public static readonly string FLOOR_LAMP = WEAPON_DIRECTORY + "FloorLamp";
    public static readonly string PIPE_WRENCH = WEAPON_DIRECTORY + "PipeWrench";
    public static readonly string CROWBAR = WEAPON_DIRECTORY + "CrowBar";
    public static readonly string HOE = WEAPON_DIRECTORY + "Hoe";
    public static readonly string KATANA = WEAPON_DIRECTORY + "Katana";
    public static readonly string BASTARDSWORD = WEAPON_DIRECTORY + "BastardSword";
    public static readonly string LIGHTBLADE = WEAPON_DIRECTORY + "LightBlade";
    public static readonly string BIGPEN = WEAPON_DIRECTORY + "BigPen";
    public static readonly string BROOM = WEAPON_DIRECTORY + "Broom";
    public static readonly string FIREAXE = WEAPON_DIRECTORY + "FireAxe";
    public static readonly string GUITAR = WEAPON_DIRECTORY + "Guitar";
    public static readonly string VACUUMCLEANER = WEAPON_DIRECTORY + "VacuumCleaner";
    public static readonly string RULER = WEAPON_DIRECTORY + "Ruler";
    public static readonly string BOLT = WEAPON_DIRECTORY + "Bolt";
	public static readonly string AXE_BATTLE = WEAPON_DIRECTORY + "BattleAxe";
	public static readonly string CLAYMORE = WEAPON_DIRECTORY + "Claymore";
	public static readonly string SCIMITAR = WEAPON_DIRECTORY + "Scimitar";
	public static readonly string SWORD_PIXEL = WEAPON_DIRECTORY + "SwordPixel";
	public static readonly string WOLDO = WEAPON_DIRECTORY + "Woldo";
    public static readonly string SHOTGUN = WEAPON_DIRECTORY + "Shotgun";
	
	/// <summary>
	/// Every WeaponID that addWeapon can reach needs an entry here; an ID missing from this table
	/// makes the lookup in addWeapon throw KeyNotFoundException.
	/// </summary>
	private static readonly Dictionary<WeaponID, string> weaponPrefabPaths = new Dictionary<WeaponID, string>
	{
        {WeaponID.MorningStar, MORNINGSTAR},
        {WeaponID.FloorMachine, FLOORMACHINE},
        {WeaponID.BatNerf, BAT_NERF},
        {WeaponID.BatCricket, BAT_CRICKET},
        {WeaponID.Crowbar, CROWBAR},
        {WeaponID.FloorLamp, FLOOR_LAMP},
        {WeaponID.PipeWrench, PIPE_WRENCH},
        {WeaponID.VacuumCleaner, VACUUMCLEANER},
        {WeaponID.HammerNuke, HAMMER_NUKE},
        {WeaponID.BatBaseball, BAT_BASEBALL},
        {WeaponID.BastardSword, BASTARDSWORD},
        {WeaponID.BigPen, BIGPEN},
        {WeaponID.Broom, BROOM},
        {WeaponID.FireAxe, FIREAXE},
        {WeaponID.GolfClub, GOLFCLUB},
        {WeaponID.Guitar, GUITAR},            
        {WeaponID.Hammer, HAMMER},            
        {WeaponID.HockeyStick, HOCKEYSTICK},
        {WeaponID.Katana, KATANA},
        {WeaponID.LightBlade, LIGHTBLADE},
		{WeaponID.Ruler, RULER},
		{WeaponID.BatAluminum, BAT_ALUMINUM},
        {WeaponID.Hoe, HOE},
		{WeaponID.Bolt, BOLT},
		{WeaponID.BattleAxe, AXE_BATTLE},
		{WeaponID.Claymore, CLAYMORE},
		{WeaponID.Scimitar, SCIMITAR},
		{WeaponID.SwordPixel, SWORD_PIXEL},
		{WeaponID.Woldo, WOLDO},
        {WeaponID.Shotgun, SHOTGUN}
    };

    /// <summary>
    /// ContextMenu lets this run from the component's inspector menu.
    /// </summary>
    [ContextMenu("Add weapon")]
	public Weapon addWeapon()
	{
		if (weaponBone == null)
		{
			findWeapon();
		}

		removeWeapon();
		
		// WeaponManager.normalWeapons is only assigned in WeaponManager.initialize, so that call
		// must come first.
		if (!WeaponManager.normalWeapons.Contains(weaponID) && !WeaponManager.superWeapons.Contains(weaponID))
		{
			this.weaponID = WeaponID.BatBaseball;
		}

		string path = weaponPrefabPaths[weaponID];
		
		weaponObject = (GameObject)Instantiate(Resources.Load(path), Vector3.zero, Quaternion.identity);
		weaponObject.transform.parent = weaponBone.transform;
		
		weaponObject.transform.localPosition = Vector3.zero;
		weaponObject.transform.localRotation = Quaternion.identity;
		// The model is parented before its local transform is reset, so it sits exactly on the
		// bone at one hundredth scale.
		weaponObject.transform.localScale = Vector3.one *.01f;
		
		setLayers();
		
		return weaponObject.GetComponentInChildren<Weapon>();
	}
	
	public void findWeapon()
	{
		// GetComponentInChildren also checks this object itself and returns the first WeaponBone
		// found; with none, weaponBone stays null and addWeapon throws at weaponBone.transform.
		WeaponBone weaponSlot = gameObject.GetComponentInChildren<WeaponBone>();	
		
		if (weaponSlot != null) 
		{
			weaponBone = weaponSlot.gameObject;
		}
	}
	
	private void setLayers()
	{ 
		if (weaponObject != null) 
		{
			// Only the root's layer is compared; when it already matches the bone, the children
			// keep their own layers.
			if (weaponObject.layer != weaponBone.layer) 
			{
				// The array includes the root transform, so the root is relabelled along with its
				// children; this overload skips inactive children.
				Transform[] cTransforms = weaponObject.GetComponentsInChildren<Transform>();
				foreach(Transform cTransform in cTransforms) 
				{					
					cTransform.gameObject.layer = weaponBone.layer;
				}
			}
		}
	}
	
	public void removeWeapon()
	{
		// Destroy is deferred to the end of the frame, so the old model still exists while
		// addWeapon builds the new one.
		Destroy(weaponObject);
	}
}
