/*
 * Shows the listed objects only while ValvorioLeaderBoards reports a signed-in player, then
 * repositions the table to close the gaps. This runs on enable and again on each sign-in change.
 */
using UnityEngine;

public class AndroidLogoutButton : MonoBehaviour {

    public GameObject[] objects;

    [SerializeField]
    UITable table;

    void Awake()
    {
        Trollpants.CloudOnce.Cloud.OnSignedInChanged += onSignInChanged;
    }

    void OnDestroy()
    {
        Trollpants.CloudOnce.Cloud.OnSignedInChanged -= onSignInChanged;
    }

    private void onSignInChanged(bool _isSignedIn)
    {
       OnEnable();

    }

    void OnEnable()
    {
        bool isLoggedIn = ValvorioLeaderBoards.isSignedIn();
        for (int i = 0; i < objects.Length; i++)
        {
            NGUITools.SetActive(objects[i], isLoggedIn);
        }
        
        table.Reposition();
    }
}
