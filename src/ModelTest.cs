/*
 * Test component that cycles weapon objects on key presses. Each press advances an index, parents
 * that weapon under weaponHolder at zero offset and 1% scale, and shows it.
 */
using UnityEngine;

public class ModelTest : MonoBehaviour
{

    [SerializeField] private GameObject characterModel;
    [SerializeField] private GameObject[] weapons;
    [SerializeField] private RuntimeAnimatorController controller;

    private Transform weaponHolder;
    private Transform heldWeapon;

    private int index;

    private void Start()
    {
    }

    private void setWeapon(GameObject _newWeapon)
    {
        if (heldWeapon != null)
        {

            // The previous weapon moves back under this object and is deactivated, so it can be
            // shown again when the index wraps.
            heldWeapon.SetParent(transform);
            heldWeapon.gameObject.SetActive(false);
        }

        heldWeapon = _newWeapon.transform;
        heldWeapon.SetParent(weaponHolder);
        heldWeapon.localRotation = Quaternion.identity;
        heldWeapon.localPosition = Vector3.zero;
        heldWeapon.localScale = Vector3.one * 0.01f;
        heldWeapon.gameObject.SetActive(true);
        
        

    }

    private void Update()
    {
        if (Input.anyKeyDown)
        {
            index++;
           // Wraps to 0 after the last weapon. With 3 weapons, presses starting from index 0 show
           // 1, 2, 0, 1.
           if (index <= 0 || index >= weapons.Length)
           {
               index = 0;
           }

           setWeapon(weapons[index]);
        }
      
    }

}
