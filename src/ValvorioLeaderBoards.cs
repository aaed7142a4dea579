/*
 * Signs the player in to the CloudOnce service, opens the leaderboard and achievement overlays on
 * UI events, and submits scores. A saved autoLogin flag, set after a successful sign-in and
 * cleared on logout, decides whether Start signs in by itself; on iPhone it always does. When an
 * overlay is requested before sign-in, a wait dialog is shown and sign-in starts, and the sign-in
 * result events close the dialog.
 */
using UnityEngine;
using Trollpants.CloudOnce;

public class ValvorioLeaderBoards : MonoBehaviour {

    ValvorioDialogWait waitDialog;
    Timer waitTimer;
    /// <summary>
    /// Static and set only by onInitialize, so isSignedIn reports false until the service has
    /// finished initializing.
    /// </summary>
    public static bool isInitialized = false;
    BoolContainer data;

    void Awake()
    {
        data = DataContainer.create<BoolContainer>("autoLogin");
        Trollpants.CloudOnce.Cloud.OnInitializeComplete += onInitialize;
        Trollpants.CloudOnce.Cloud.OnSignedInChanged += onSignInChanged;
        Trollpants.CloudOnce.Cloud.OnSignInFailed += hideDialog;
    }

    void onSignInChanged(bool _isSignedIn)
    {
        if (_isSignedIn)
        {
            onLoggedIn();
        }
        else
        {
            onLoggedOut();
        }
    }

	// Use this for initialization
	void Start ()
    {
        if (data.data || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            signIn();
        }

        EventManager.StartListening(ValvorioEvent.Leaderboards, UI_showLeaderBoard);
        EventManager.StartListening(ValvorioEvent.AchievementsOverlay, UI_showAchievements);
        EventManager.StartListening(ValvorioEvent.Logout, logOut);
	}

    void showLeaderBoardAction()
    {
        Trollpants.CloudOnce.Cloud.Leaderboards.ShowOverlay();
    }

    void showAchievementsAction()
    {
        Cloud.Achievements.ShowOverlay();
    }

    void hideDialog()
    {
        if (waitTimer != null)
        {
            // Ends the pending timer early and clears waitDialog, so the next overlay request can
            // open a new dialog.
            waitTimer.forceImmediateFinish();
            waitDialog = null;
        }
    }

    void onLoginFailed()
    {
        hideDialog();
    }

    void onLoggedOut()
    {
        hideDialog();
    }

    void onLoggedIn()
    {
        hideDialog();
        // Runs only while autoLogin is still false, so a stored highscore above 0 is sent on the
        // first sign-in and not on later automatic ones.
        if (!data.data && GameScores.highscore > 0)
        {
            sendScore(GameScores.highscore);
        }
        data.data = true;
        data.save();
    }

    void onInitialize()
    {
        isInitialized = true;
    }

    public void signIn()
    {
        // Until initialization finishes, Initialize is called instead of SignIn.
        if (isInitialized)
        {
            Cloud.SignIn();
        }
        else
        {
            Cloud.Initialize(false, true, true);
        }
    }

    public void UI_showLeaderBoard()
    {
        if (isSignedIn())
        {
            showLeaderBoardAction();
        }
        else
        {
            if (waitDialog == null)
            {
                waitDialog = new ValvorioDialogWait("CANCEL", false);
                waitDialog.show("LOGGING IN", "PLEASE WAIT...");
                // The dialog closes by itself after 3 seconds if sign-in neither succeeds nor
                // fails, and is cleared so that the next request opens a new one.
                waitTimer = Timer.doThisAndSelfDestruct(3f, () => { waitDialog.finish(); waitDialog = null; });
            }    
            signIn();
        }
    }

    public void UI_showAchievements()
    {
        if (isSignedIn())
        {
            showAchievementsAction();
        }
        else
        {
            if (waitDialog == null)
            {
                waitDialog = new ValvorioDialogWait("CANCEL", false);
                waitDialog.show("LOGGING IN", "PLEASE WAIT...");
                waitTimer = Timer.doThisAndSelfDestruct(3f, () => { waitDialog.finish(); waitDialog = null; });
            }    
            signIn();
        }
    }

    void onLogout()
    {
        isInitialized = false;
    }

    public void logOut()
    {
        Cloud.SignOut();
        data.data = false;
        data.save();
    }

    public static bool isSignedIn()
    {
        if(isInitialized)
            return Cloud.IsSignedIn;

        return false;
    }

    public static void sendScore(int _score)
    {
        // Checks the service directly instead of isSignedIn, so it does not depend on
        // isInitialized.
        if (Cloud.IsSignedIn)
        {
            Leaderboards.LeaderBoard.SubmitScore(_score);
        }
    }
}
