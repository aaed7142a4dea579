/*
 * Describes a store item by id and display price, and applies its reward when a purchase
 * completes. Each of the four nested packs overrides completePurchase to grant coins, turn on the
 * coin doubler, or unlock a character or weapon, optionally showing a confirmation note. Each also
 * overrides isPurchaseable to report whether buying it still makes sense. The unlock packs expose
 * isMatchingID predicates for finding their product in a list. Their unlock methods mark the item
 * in its manager's data, save that data and then select the item so its selection screen
 * refreshes.
 */
using UnityEngine;
using System;

public abstract class ValvorioProduct
{
    public string productID;
    public string userDisplayablePrice;

    /// <summary>
    /// Passing false applies the reward without showing the confirmation note.
    /// </summary>
    public abstract void completePurchase(bool _displayDialog = true);
    public abstract bool isPurchaseable { get; }

    public class CoinDoublerPack : ValvorioProduct
    {
        public const string PRODUCT_ID = "coindoubler";

        public override void completePurchase(bool _displayDialog = true)
        {
            CoinDoubler.isEnabled = true;

            if (_displayDialog)
            {
                ValvorioDialogNote dialog = new ValvorioDialogNote("UI-Icon-Check");
                dialog.show("COIN DOUBLER", "COIN DOUBLER NOW IN USE!");
            }
        }

        public override bool isPurchaseable
        {
            get
            {
                // Once the doubler is on, this pack can no longer be bought.
                return (CoinDoubler.isEnabled == false);
            }
        }
    }

    public class CoinPack : ValvorioProduct
    {
        public const int VALUE_PACK1 = 125;
        public const int VALUE_PACK2 = 275;
        public const int VALUE_PACK3 = 3200;
        public const string IDENTIFIER = "coinpack.";

        public int coinAmount;

        public override void completePurchase(bool _displayDialog = true)
        {
            // Coins are added before the note is shown, so the balance is already updated when the
            // dialog appears.
            CoinWallet.addCoins(coinAmount);

            if (_displayDialog)
            {
                ValvorioDialogNote dialog = new ValvorioDialogNote("UI-Icon-Check");
                dialog.show("COIN PACK", coinAmount + " coins received!");
            }
        }

        public override bool isPurchaseable
        {
            get
            {
                // Coin packs can be bought any number of times.
                return true;
            }
        }
    }

    public class CharacterUnlockPack : ValvorioProduct
    {
        public const string CHARACTER_PRODUCT_ID_PREFIX = "smashy.character.";

        public CharacterID characterToUnlock;

        public override bool isPurchaseable
        {
            get
            {
                // Not purchasable when no character has this id or when it is already unlocked.
                CharacterData data = CharacterSelector.characters.Find(CharacterData.isMatchingID(characterToUnlock));
                if (data == null || data.isUnlocked)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Builds a predicate for List.Find over products. It matches only CharacterUnlockPack
        /// instances whose characterToUnlock equals _id, and returns false for every other product
        /// type.
        /// </summary>
        public static Predicate<ValvorioProduct> isMatchingID(CharacterID _id)
        {
            return delegate (ValvorioProduct _product)
            {
                if (_product is CharacterUnlockPack)
                {
                    return ((CharacterUnlockPack)_product).characterToUnlock.Equals(_id);
                }

                return false;
            };
        }

        public override void completePurchase(bool _displayDialog = true)
        {
            unlock(characterToUnlock);

            if (_displayDialog)
            {
                ValvorioDialogNote dialog = new ValvorioDialogNote("UI-Icon-Check");
                dialog.show("Success!", "Character unlocked!");
            }
        }

        /// <summary>
        /// Unlocks and selects _id, not characterToUnlock. The state is saved before the selection
        /// screen is refreshed.
        /// </summary>
        public void unlock(CharacterID _id)
        {
            CharacterData data = CharacterSelector.characters.Find(CharacterData.isMatchingID(_id));
            // Logs and returns without unlocking, saving or selecting when the id has no data.
            if (data == null)
            {
                Debug.LogError("ValvorioProduct.CharacterUnlockPack failed to find CharacterData in CharacterSelector that it was supposed to unlock!");
                return;
            }

            data.isUnlocked = true;
            CharacterSelector.save();

            // Selection goes by the data's name, not by the CharacterID.
            CharacterSelector.select(data.name);
            FocusedCharacter.forcedUpdateCenterMostCardEvent();
        }
    }

    public class WeaponUnlockPack : ValvorioProduct
    {
        public const string WEAPON_PRODUCT_ID_PREFIX = "smashy.weapon.";

        public WeaponID weaponToUnlock;

        public override bool isPurchaseable
        {
            get
            {
                // Mirrors the character pack: false when no weapon has this id or when it is
                // already owned.
                WeaponData data = WeaponManager.weapons.Find(WeaponData.isMatchingID(weaponToUnlock));
                if (data == null || data.isOwned)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Works like the character predicate, matching only WeaponUnlockPack instances by
        /// weaponToUnlock.
        /// </summary>
        public static Predicate<ValvorioProduct> isMatchingID(WeaponID _id)
        {
            return delegate (ValvorioProduct _product)
            {
                if (_product is WeaponUnlockPack)
                {
                    return ((WeaponUnlockPack)_product).weaponToUnlock.Equals(_id);
                }

                return false;
            };
        }

        public override void completePurchase(bool _displayDialog = true)
        {
            unlock(weaponToUnlock);

            if (_displayDialog)
            {
                ValvorioDialogNote dialog = new ValvorioDialogNote("UI-Icon-Check");
                dialog.show("Success!", "Weapon unlocked!");
            }
        }

        public void unlock(WeaponID _id)
        {
            WeaponData data = WeaponManager.weapons.Find(WeaponData.isMatchingID(_id));
            if (data == null)
            {
                Debug.LogError("ValvorioProduct.WeaponUnlockPack failed to find CharacterData in CharacterSelector that it was supposed to unlock!");
                return;
            }

            // Ownership is saved before the weapon is selected and the weapon select screen is
            // told to re-centre its card.
            data.isOwned = true;
            WeaponManager.save();

            WeaponManager.selectedWeapon = _id;
            WeaponSelectUI.forcedUpdateCenterMostCardEvent();
        }
    }
}
