/*
 * Drives the dialogs and the back stack through Escape presses and direct button calls, collecting
 * in heard what each fires. Boot reaches the menu, adds the dialog prefabs through DialogContent,
 * and logs every ValvorioEvent.Back. After that, DialogContent.Open<T> gives the open dialog UI of
 * a type, or null. Each assertion on heard checks both which callbacks fired and their order.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DialogTests : GameTest
{
    /// <summary>
    /// xUnit makes a new class instance for each test, so heard starts empty every time.
    /// </summary>
    readonly List<string> heard = new List<string>();

    /// <summary>
    /// Presses Escape, then waits 0.6 seconds so the next press lands after the back cooldown and
    /// any closing dialog.
    /// </summary>
    static void Escape() { Input.HostPress(KeyCode.Escape); Host.RunSeconds(0.6f); }

    void Boot()
    {
        Scene.BootToMenu();
        DialogContent.Add();
        EventManager.StartListening(ValvorioEvent.Back, () => heard.Add("Back"));
    }

    [Fact]
    public void EscapeOnTheMenuAsksToQuitAndEscapeAgainCancelsTheDialog()
    {
        Boot();
        // On the menu, Escape opens the exit dialog with all three controls showing.
        Escape();
        var dialog = DialogContent.Open<ValvorioDialogUI>();
        Assert.Equal("EXIT GAME", ((UILabel)dialog.Get("titleLabel")).text);
        Assert.True(((UISprite)dialog.Get("positiveIcon")).gameObject.activeSelf);
        Assert.True(((UILabel)dialog.Get("negativeLabel")).gameObject.activeSelf);

        // A second Escape closes the dialog without quitting.
        Escape();
        Assert.Null(DialogContent.Open<ValvorioDialogUI>());
        Assert.False(Application.quitRequested);

        Escape();
        DialogContent.Open<ValvorioDialogUI>().UI_onPositivePress();
        Assert.True(Application.quitRequested);
        // Three Escapes leave only two Back events logged.
        Assert.Equal(new[] { "Back", "Back" }, heard);
    }

    [Fact]
    public void EscapeRunsOnlyTheTopCallbackOncePerCooldown()
    {
        Boot();
        BackStack.addCallback(() => heard.Add("lower"));
        // The top callback removes itself when it runs, so the next Escape reaches the lower one.
        BackStack.addCallback(() => { heard.Add("top"); BackStack.cancelCurrentCallback(); });

        // The second press comes two frames after the first, inside the cooldown, so it is
        // ignored.
        Input.HostPress(KeyCode.Escape);
        Host.RunFrames(2);
        Input.HostPress(KeyCode.Escape);
        Host.RunSeconds(0.6f);
        Assert.Equal(new[] { "top" }, heard);

        Escape();
        Assert.Equal(new[] { "top", "lower" }, heard);
    }

    [Fact]
    public void NoteAndThreeButtonDialogsReportTheirButtonAndTakeBackAsCancel()
    {
        Boot();
        var note = new ValvorioDialogNote();
        note.dismissedEvent += () => heard.Add("dismissed");
        note.show("Error", "Store not initialized.");
        // The description is shown upper-cased.
        Assert.Equal("STORE NOT INITIALIZED.", ((UILabel)DialogContent.Open<ValvorioOneButtonDialogUI>().Get("descriptionLabel")).text);
        Escape();

        var rate = new ValvorioThreeButtonDialog();
        rate.negativeEvent += () => heard.Add("negative");
        rate.cancelEvent += () => heard.Add("cancel");
        rate.show("Rate", "Like it?");
        // Pressing negative fires only negativeEvent and closes the dialog.
        DialogContent.Open<ValvorioThreeButtonDialogUI>().UI_onNegativePress();
        Host.RunSeconds(0.6f);
        Assert.Null(DialogContent.Open<ValvorioThreeButtonDialogUI>());
        rate.show("Rate", "Like it?");
        // On the reshown dialog, the first Escape fires cancelEvent; the second finds no dialog
        // and reaches the menu's Back.
        Escape();
        Escape();

        Assert.Equal(new[] { "dismissed", "negative", "cancel", "Back" }, heard);
    }

    [Fact]
    public void WaitDialogCancelsOnBackOnlyWhenCancellableAndInputDialogGivesTheText()
    {
        Boot();
        var wait = new ValvorioDialogWait();
        wait.cancelledEvent += () => heard.Add("cancelled");
        wait.show("Loading", "Wait");
        // A cancellable wait fires cancelledEvent on Escape.
        Escape();
        // false makes this wait not cancellable, so its button root is hidden.
        var signIn = new ValvorioDialogWait("CANCEL", false);
        signIn.finishedEvent += () => heard.Add("finished");
        signIn.show("Signing in", "Wait");
        Assert.False(((GameObject)DialogContent.Open<ValvorioWaitDialogUI>().Get("buttonRoot")).activeSelf);
        // Escape leaves this wait open; that press is logged as Back instead.
        Escape();
        Assert.NotNull(DialogContent.Open<ValvorioWaitDialogUI>());
        signIn.finish();
        // finish closes the wait after a frame and fires finishedEvent.
        Host.RunFrames(1);
        Assert.Null(DialogContent.Open<ValvorioWaitDialogUI>());

        var input = new ValvorioDialogInput();
        input.positiveEvent += text => heard.Add(text);
        input.show("Name", "Type it");
        var ui = DialogContent.Open<ValvorioInputDialogUI>();
        ((UIInput)ui.Get("inputField")).value = "Bob";
        ui.UI_onPositivePress();
        // Left empty, the field's label shows the layout's placeholder; nothing was typed.
        Host.RunFrames(1);
        // The dialog is reused with nothing typed. The label text set below must not be returned,
        // so the expected value is "".
        input.show("Name", "Type it");
        ui = DialogContent.Open<ValvorioInputDialogUI>();
        ((UIInput)ui.Get("inputField")).label.text = "YOUR NAME";
        ui.UI_onPositivePress();

        Assert.Equal(new[] { "cancelled", "Back", "finished", "Bob", "" }, heard);
    }

    [Fact]
    public void ADialogShownAgainWhileOpenOrFinishedLeavesNoBackCallbackBehind()
    {
        Boot();
        // After each dialog closes, Escape must reach this callback and nothing the dialog left
        // behind.
        BackStack.addCallback(() => heard.Add("below"));

        var note = new ValvorioDialogNote();
        note.dismissedEvent += () => heard.Add("dismissed");
        note.show("Error", "Store not initialized.");
        // Each dialog below is shown twice while open and then closed once, by its positive button
        // or by finish.
        note.show("Error", "Store not initialized.");
        DialogContent.Open<ValvorioOneButtonDialogUI>().UI_onPositivePress();
        Escape();

        var input = new ValvorioDialogInput();
        input.positiveEvent += text => heard.Add("typed");
        input.negativeEvent += () => heard.Add("negative");
        input.show("Name", "Type it");
        input.show("Name", "Type it");
        DialogContent.Open<ValvorioInputDialogUI>().UI_onPositivePress();
        Escape();

        var wait = new ValvorioDialogWait();
        wait.cancelledEvent += () => heard.Add("cancelled");
        wait.show("Loading", "Wait");
        wait.show("Loading", "Wait");
        wait.finish();
        Escape();

        var confirm = new ValvorioDialog();
        confirm.negativeEvent += () => heard.Add("negative");
        confirm.show("Buy", "Sure?");
        confirm.show("Buy", "Sure?");
        DialogContent.Open<ValvorioDialogUI>().UI_onPositivePress();
        Escape();

        var rate = new ValvorioThreeButtonDialog();
        rate.cancelEvent += () => heard.Add("cancel");
        rate.show("Rate", "Like it?");
        rate.show("Rate", "Like it?");
        DialogContent.Open<ValvorioThreeButtonDialogUI>().UI_onPositivePress();
        Escape();

        // Every Escape ends at "below", and no negative, cancel or cancelled handler ever fires.
        Assert.Equal(new[] { "dismissed", "below", "typed", "below", "below", "below", "below" }, heard);
    }

    [Fact]
    public void AnOlderDialogRootOrBackStackGoingLeavesTheLiveOneInCharge()
    {
        Boot();
        GameObject older = ValvorioDialogUIRoot.getDialogRoot().gameObject;
        // A second root is made and the older one destroyed; a BackStack made and destroyed at
        // once must not take over either.
        new GameObject("Dialogs").AddComponent<ValvorioDialogUIRoot>();
        Object.Destroy(older);
        Object.Destroy(new GameObject("BackStack").AddComponent<BackStack>().gameObject);
        Host.RunFrames(1);

        var note = new ValvorioDialogNote();
        note.dismissedEvent += () => heard.Add("dismissed");
        note.show("Error", "Store not initialized.");
        Escape();

        // The note is still dismissed by Escape, through the live root and back stack.
        Assert.Equal(new[] { "dismissed" }, heard);
    }
}
