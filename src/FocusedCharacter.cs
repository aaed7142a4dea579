/*
 * Polls, at the mini wait interval, which card among indices 0 to maxIndex has its transform
 * nearest world x = 0. It publishes that card as the static centermostCard and raises
 * centermostCardChangedEvent only when the card changes. Polling runs only while the object is
 * enabled. forcedUpdateCenterMostCardEvent raises the event without checking again.
 */
using UnityEngine;
using System.Collections;
using System;

public class FocusedCharacter : MonoBehaviour
{
    public static event Action centermostCardChangedEvent;

    public static CharacterSelectorCard centermostCard { get; private set; }

    [SerializeField]
    public CharacterSelectorCard[] cards;
    public Transform[] cardTransforms;
    public int maxIndex;
    private int centermostIndexIterated;

    public static void forcedUpdateCenterMostCardEvent()
    {
        if (centermostCardChangedEvent != null)
        {
            centermostCardChangedEvent();
        }
    }

    void OnEnable()
    {
        StartCoroutine(checkClosestToCenter());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    private IEnumerator checkClosestToCenter()
    {
        while (true)
        {
            // A maxIndex of -1 turns the search off, and cards and cardTransforms need at least
            // maxIndex + 1 entries at matching indices.
            if (maxIndex > -1)
            {
                int i = maxIndex;
                while (i > -1)
                {
                    // Each card is compared with the best index kept from earlier polls. The
                    // strict less-than means a tie keeps the current card.
                    if (Mathf.Abs(cardTransforms[i].position.x) < Mathf.Abs(cardTransforms[centermostIndexIterated].position.x))
                    {
                        centermostIndexIterated = i;
                    }
                    i--;
                }
                if (cards[centermostIndexIterated] != centermostCard)
                {
                    centermostCard = cards[centermostIndexIterated];
                    if (centermostCardChangedEvent != null)
                    {
                        centermostCardChangedEvent();
                    }
                }
            }
            yield return ValvorioYielders.waitSecondsMini;
        }
    }
}
