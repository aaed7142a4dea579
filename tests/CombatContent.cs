using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>Test data for the combat jobs (props, damage, enemies, power-ups, drops): made props and small helpers.</summary>
public static class Combat
{
    /// <summary>A breakable prop as the room prefabs have it: body and box on the damage layer (13), in the physics world, with the given deaths.</summary>
    public static PropHealth Prop(Vector3 at, int health, params Type[] deaths)
    {
        var go = new GameObject("Prop") { layer = 13 };
        go.transform.position = at;
        go.AddComponent<Rigidbody>();
        Physics.HostWorld.Add(go.AddComponent<BoxCollider>());
        var prop = go.AddComponent<PropHealth>();
        prop.setHealth(health);
        foreach (Type t in deaths) go.AddComponent(t);
        prop.setDeathComponents(go.GetComponents<AbstractDeath>());
        return prop;
    }

    /// <summary>Gives a PropPiecesDeath one DeathPiece child per name.</summary>
    public static void Pieces(this PropHealth prop, params string[] names)
    {
        prop.GetComponent<PropPiecesDeath>().Set("pieces", names.Select(n =>
        {
            var piece = prop.Child<DeathPiece>(n);
            piece.piece = n;
            return piece;
        }).ToArray());
    }

    /// <summary>The pooled pieces of that name now lent out (active under the pool).</summary>
    public static GameObject[] Lent(string name)
    {
        Transform pool = GameObject.Find("BreakPool").transform;
        return Enumerable.Range(0, pool.childCount).Select(i => pool.GetChild(i).gameObject).Where(g => g.name == name && g.activeSelf).ToArray();
    }

    /// <summary>A weapon prefab under the path the weapon selector loads for that weapon.</summary>
    public static Weapon WeaponPrefab(WeaponID id)
    {
        var weapon = Scene.Prefab<Weapon>(((System.Collections.Generic.Dictionary<WeaponID, string>)Static<PlayerWeaponSelector>("weaponPrefabPaths"))[id]);
        weapon.attacks = new[] { new Attack { damage = 10 } };
        weapon.Child<FrenzyWeaponCollideAttack>("FrenzyCollider").gameObject.AddComponent<BoxCollider>();
        return weapon;
    }

    public static object Static<T>(string field)
    {
        return typeof(T).GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
    }
}

/// <summary>A death component that counts its calls.</summary>
public class CountedDeath : AbstractDeath
{
    public int count;
    public override void die(bool visualOnly = false) { count++; }
}
