using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>Test data and helpers for the combat jobs (props, enemies, power-ups, drops).</summary>
public static class Combat
{
    /// <summary>Boots a first launch and lets the round run in.</summary>
    public static void Round()
    {
        Scene.Boot();
        Host.RunFrames(30);
    }

    /// <summary>A breakable prop as the rooms have them: body and box on the damage layer (13), in the physics world, with these deaths.</summary>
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

    /// <summary>Gives the prop's PropPiecesDeath one DeathPiece child per pooled piece name.</summary>
    public static void Pieces(this PropHealth prop, params string[] names)
    {
        prop.GetComponent<PropPiecesDeath>().Set("pieces", names.Select(n => { var p = prop.Child<DeathPiece>(n); p.piece = n; return p; }).ToArray());
    }

    /// <summary>The pooled pieces of that name now lent out (active under the pool).</summary>
    public static GameObject[] Lent(string name)
    {
        return GameObject.Find("BreakPool").GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).Where(g => g.name == name && g.activeSelf).ToArray();
    }

    /// <summary>A weapon prefab under the path the weapon selector loads for that weapon.</summary>
    public static void WeaponPrefab(WeaponID id)
    {
        Scene.HeldWeapon(((Dictionary<WeaponID, string>)Static<PlayerWeaponSelector>("weaponPrefabPaths"))[id]);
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
