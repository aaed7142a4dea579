/*
 * Inspector data for one attack: its DamagePoint, damage, falloff type and a canMove flag that is
 * true by default.
 */
using UnityEngine;

[System.Serializable]
public class Attack
{
    [SerializeField]
    public DamagePoint damagePoint;
    [SerializeField]
    public int damage;
    [SerializeField]
    public FallofType damagaFallofType;
    [SerializeField]
    public bool canMove = true;
}
