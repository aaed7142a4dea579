/*
 * Picks one random decoration set per room and tracks it, so it can be hidden again.
 */
using UnityEngine;

public class MasterDecorator : MonoBehaviour
{

    [SerializeField] private RoomDecorator[] decorators;
    RoomDecorator current;


	/// <summary>
	/// Unity calls Reset in the editor when the component is added or reset; it collects every
	/// RoomDecorator below this object.
	/// </summary>
	void Reset () {
        decorators = gameObject.GetComponentsInChildren<RoomDecorator>();
	}

    public void decorateNext()
    {
        current = decorators[Random.Range(0, decorators.Length)];
        current.Decorate();
    }

    /// <summary>
    /// Hides only the set chosen by the last decorateNext; resetAll hides every set.
    /// </summary>
    public void clear()
    {
            if (current != null)
            {
                current.clear();
            }
    }

    public void resetAll()
    {
        for (int i = 0, n = decorators.Length; i < n; i++)
        {
            decorators[i].clear();

        }
    }
}
