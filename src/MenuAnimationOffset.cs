/*
 * Gives each menu character its own controller copy and, on each enable, picks an idle variant and
 * a random animation offset so models in a row do not animate in sync.
 */
using UnityEngine;

public class MenuAnimationOffset : MonoBehaviour 
{
	Animator    m_animator;
    public int  idle = -1;
	//--------------------------------------------------
	void Awake () 
	{
		m_animator                              = GetComponentInChildren<Animator>();
		m_animator.runtimeAnimatorController    = Instantiate(m_animator.runtimeAnimatorController);
	}
	//--------------------------------------------------
	void OnEnable () 
	{
        int _idle = idle;

        if (_idle < 0)
        {
            // A negative idle means random; the integer Random.Range excludes its maximum, so the
            // result is 0 to 3.
            _idle = Random.Range(0, 4);
        }
		m_animator.SetInteger("idle", _idle);

		m_animator.SetFloat("offset",Random.Range(0f,1f));
	}
}
