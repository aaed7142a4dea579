/*
 * Holds one static ShuffleBag<int> filled with the values 1, 2 and 3 and shuffled. getNext needs
 * Initialize first, since clear sets the bag to null.
 */
using UnityEngine;

public class ExtinguishersShuffle : MonoBehaviour
{

    static ShuffleBag<int> shuffle=null;

    public static void Initialize()
    {
        shuffle = new ShuffleBag<int>(20);
        shuffle.Add(1, 12);
        shuffle.Add(2, 6);
        shuffle.Add(3, 2);

        shuffle.shuffleAll();
    }

    public static void clear()
    {
        shuffle = null;
    }

    public static int getNext()
    {
        return shuffle.getNext();
    }
}
