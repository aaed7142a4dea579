using System;
using UnityEngine;

/// <summary>
/// Object that can be lvl upgraded in the menus.
/// </summary>
public class UpgradeClass : MonoBehaviour
{
    //Current powerup this object describes
    public Powerup powerup;

    //Textual display name of the object
    public string displayName;

    //Location of the data to save
    [SerializeField]
    protected string dataPath;
    /// <summary>
    /// One price per level; the count of prices is the highest level.
    /// </summary>
    [SerializeField]
    protected int[] prices;

    //Current level of the upgrade
    public int currentLevel;

    public static event Action newUpgradeEvent;

    private IntContainer levelContainer;


    /// <summary>
    /// The saved level is read from dataPath.
    /// </summary>
    protected virtual void Awake()
    {
        this.levelContainer = DataContainer.create<IntContainer>(dataPath); //Detect save file and create
        currentLevel = this.levelContainer.data;
        changed += onChanged;
    }

    /// <summary>
    /// Returns the current upgrade level.
    /// </summary>
    public virtual int getLevel()
    {
        return currentLevel;
    }

    /// <summary>
    /// Returns if the upgrade has reached its last level.
    /// </summary>
    public bool isMaxedOut()
    {
        // Reaching the length of prices means no next level can be bought.
        return currentLevel >= prices.Length;
    }

    /// <summary>
    /// Returns the upgrade price
    /// </summary>
    public int getPrice()
    {
        // Throws out of range once maxed out, so check isMaxedOut first.
        return prices[currentLevel];
    }

    /// <summary>
    /// Switches the upgrade to the next level.
    /// </summary>
    public virtual void levelUp()
    {
        currentLevel++;

        // Saved before changed fires, so listeners see a level already stored.
        levelContainer.data = currentLevel;
        levelContainer.save();
        // Throws a null reference if no handler is subscribed; Awake always adds one.
        changed();
    }

    public event Action changed;


    // Forwards any upgrade change to the global upgrade event
    private void onChanged()
    {
        if (newUpgradeEvent != null)
        {
            newUpgradeEvent();
        }
    }
}
