using System.Reflection;
using UnityEngine;
using Xunit;

public class OptionsTests : GameTest
{
    static void Apply(ToggleState state)
    {
        typeof(ToggleState).GetMethod("applyLogic", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(state, null);
    }

    [Fact]
    public void CharacterUnlockTogglesReportTheStateTheyMake()
    {
        foreach (string name in new[] { CharacterSelector.DEFAULT_CHARACTER, "Ninja", "Robot" })
            Scene.Prefab<CharacterDataComponent>("CharacterSelectors/" + name);
        CharacterSelector.load();
        var unlock = new GameObject("UnlockAll").AddComponent<ToggleAllCharactersUnlock>();
        var reset = new GameObject("ResetAll").AddComponent<ToggleAllCharactersReset>();

        Apply(unlock);
        Assert.True(unlock.isCurrentState());
        Assert.False(reset.isCurrentState());

        Apply(reset);
        Assert.True(reset.isCurrentState());
        Assert.False(unlock.isCurrentState());
    }
}
