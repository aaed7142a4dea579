/*
 * Connects touch input to a player character. Joystick motion drives looking and moving. Presses
 * on the static HitCollider trigger an attack and notify the button visual. The constructor builds
 * the controller at once. createController initializes only while disabled and otherwise just
 * refreshes the highlights. destroyController unhooks every handler and removes the widgets, so a
 * later createController starts fresh. The bouncing highlights on the joystick and attack button
 * follow the static TutorialArrows flags: the attention methods change a flag, and
 * updateAttentionState pushes it to the widgets.
 */
using UnityEngine;

public class ControllerGroup
{
	protected PlayerMovement m_movingComponent;
	protected PlayerCharacter m_character;
	protected bool m_enabled = false;
	
	protected SimpleJoystick m_joystick;
	protected DummyHitButtonVisual m_joystickRight;
	
    private static bool isEnabledAttentionAttack;
	
	public ControllerGroup ()
	{
		createController();
	}
	
	public PlayerMovement movingComponent
	{
		get
		{
			return m_movingComponent;
		}
		set
		{
			m_movingComponent = value;
		}
	}
	
	public PlayerCharacter character
	{
		get
		{
			return m_character;
		}
		set
		{
			m_character = value;
		}
	}
	
	protected void initialize()
	{
		HitCollider.onPress += shootPressed;
		HitCollider.enable();

		m_joystick = SimpleJoystick.createController();
		m_joystick.joystickMove += joystickUpdate;
		m_joystick.joystickReleased += joystickReleased;

		m_joystickRight = DummyHitButtonVisualNgui.create();

        updateAttentionState();
	}
	
	public void shootPressed()
	{
		if(m_joystickRight != null)
		{
			m_joystickRight.onAttack();
		}

		m_character.Attack();
	}
	
	public void joystickUpdate(Vector3 _direction)
	{
		// Mathf.Atan2 returns radians, and 57.2957795 converts them to degrees. With y negated,
		// direction (1,0) gives 0 and (0,1) gives atan2(-1,0), which is -90 degrees.
		m_character.Look(new Vector3(0.0f, Mathf.Atan2((-1.0f) * _direction.y, _direction.x) * 57.2957795f, 0.0f));
		// Maps the stick onto the XZ ground plane and normalizes it, so how far the stick is
		// pushed does not change the direction's length. A zero vector stays zero.
		m_character.Move(new Vector3(_direction.x, 0, _direction.y).normalized);
	}
	
	public void joystickReleased()
	{
		if(m_character != null)
		{
			m_character.Stop();
		}
	}
	
	public void destroyController()
	{
		// Stops the character first, so it does not keep moving once the joystick and its release
		// event are gone.
		joystickReleased();
		m_enabled = false;

		if(m_joystick != null)
		{
			m_joystick.joystickMove -= joystickUpdate;
			m_joystick.joystickReleased -= joystickReleased;
			m_joystick.destroy();
			m_joystick = null;
		}

		if(m_joystickRight != null)
		{
			m_joystickRight.destroy();
			m_joystickRight = null;
		}

		HitCollider.disable();
		HitCollider.onPress -= shootPressed;
	}
	
	public void createController()
	{
		// Running initialize again would subscribe every handler a second time, so an enabled
		// group only refreshes its highlights.
		if(m_enabled == true)
		{
            updateAttentionState();
            return;
		}
		
		m_enabled = true;
		initialize();
	}

	public void lockMovement()
	{
		// Needs a live joystick, so it throws after destroyController until createController runs
		// again.
		m_joystick.lockController();
	}

	public void unlockMovement()
	{
		m_joystick.unlockController();
	}

	public void lockAttack()
	{
		HitCollider.disable();
	}

	public void unlockAttack()
	{
		HitCollider.enable();
	}

    public void updateAttentionState()
    {
        // Both widgets are updated only while the joystick exists. The right button is created
        // alongside it in initialize.
        if(m_joystick != null)
        {
            if(TutorialArrows.isLeftDisplayed)
            {
                m_joystick.startAttention();
            }
            else
            {
                m_joystick.stopAttention();
            }

            if(TutorialArrows.isRightDisplayed)
            {
                m_joystickRight.startAttention();
            }
            else
            {
                m_joystickRight.stopAttention();
            }
        }
    }
    
    public void attentionMove()
    {
        // Returns early when the flag is already set, so repeated calls do not re-run the widget
        // update.
        if(TutorialArrows.isLeftDisplayed)
        {
            return;
        }

        TutorialArrows.isLeftDisplayed = true;
        updateAttentionState();
    }

    public void attentionAttack()
    {
        if(TutorialArrows.isRightDisplayed)
        {
            return;
        }

        TutorialArrows.isRightDisplayed = true;
        updateAttentionState();
    }

    public void stopMoveAttention()
    {
        if(!TutorialArrows.isLeftDisplayed)
        {
            return;
        }

        TutorialArrows.isLeftDisplayed = false;
        updateAttentionState();
    }

    public void stopAttackAttention()
    {
        if(!TutorialArrows.isRightDisplayed)
        {
            return;
        }

        TutorialArrows.isRightDisplayed = false;
        updateAttentionState();
    }
}
