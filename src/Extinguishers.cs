/*
 * Keeps a room's extinguishers hidden until activation, then restores a drawn number of them,
 * picked without repeats from the serialized list.
 */
using UnityEngine;

public class Extinguishers : MonoBehaviour
{
    [SerializeField]
    private GameObject[] extinguishers;
    /// <summary>
    /// Pick range for getNext: entries above it have already been returned in this cycle. It starts
    /// at 0, so the first call returns the first entry and refills the range.
    /// </summary>
    int cursorCurrent;
    int cursorMax;

    void Awake()
    {
        ResetExtinguishers();
    }

    public void EnableExtinguishers()
    {
        if (Application.isPlaying)
        {
            // Only in play mode. The count comes from a shared shuffle.
            int amount = ExtinguishersShuffle.getNext();
            for (int i = 0; i < amount; i++)
            {
                PropHealth prop = getNext().GetComponent<PropHealth>();
                prop.restore();
            }
        }
    }

    public void ResetExtinguishers()
    {
        for (int i = 0; i < extinguishers.Length; i++)
        {
            extinguishers[i].SetActive(false);
        }
    }

    /// <summary>
    /// Picks from the indices below the cursor, swaps the pick into the cursor slot and shrinks the
    /// range, so an entry is not returned again until the range is refilled.
    /// </summary>
    private GameObject getNext()
    {
        if(cursorCurrent<1)
        {
            resetCursor();
            return extinguishers[0];
        }

        int index = Random.Range(0, cursorCurrent);

        GameObject picked = extinguishers[index];
        extinguishers[index] = extinguishers[cursorCurrent];
        extinguishers[cursorCurrent] = picked;
        cursorCurrent--;
        return picked;

    }

    private void resetCursor()
    {
        cursorMax = extinguishers.Length - 1;
        cursorCurrent = cursorMax;
    }
}
