/*
 * A single scene touch area for attacks, reached through static members. Awake registers it and
 * starts it disabled. Its OnPress message raises buttonDown and then onPress on a press, and
 * buttonUp on a release.
 */
using UnityEngine;
using System;

public class HitCollider : MonoBehaviour
{
	private static HitCollider instance;
	
	public static event Action onPress;
	public static event Action buttonDown;
	public static event Action buttonUp;

	public static void disable()
	{
		// enable and disable need a live instance, so they throw before Awake or after OnDestroy.
		instance.gameObject.SetActive(false);
	}
	
	public static void enable()
	{
		instance.gameObject.SetActive(true);
	}
	
	void Awake()
	{
		instance = this;
		disable();
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	private void OnPress(bool _pressed)
	{
		if(_pressed == true)
		{
            if(buttonDown != null)
            {
                buttonDown.Invoke();
            }

            if(onPress != null)
            {
                onPress();
            }
        }
        else
        {
            if(buttonUp != null)
            {
                buttonUp.Invoke();
            }
        }
	}
	
	private void Update()
	{
	}
}
