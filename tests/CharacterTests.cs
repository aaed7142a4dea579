using UnityEngine;
using Xunit;

public class CharacterTests : GameTest
{
    static CharacterSelectorCard Card(CharacterGroup group, bool unlocked, float x)
    {
        var card = new GameObject(group.ToString()).AddComponent<CharacterSelectorCard>();
        card.transform.position = new Vector3(x, 0f, 0f);
        var data = new CharacterData(card.gameObject.AddComponent<CharacterDataComponent>()) { characterGroup = group, isUnlocked = unlocked, displayName = "Name" };
        return card.Set("<characterData>k__BackingField", data);
    }

    [Fact]
    public void InfoHidesWhenScrolledFromLockedToUnlockedCard()
    {
        CharacterSelectorCard locked = Card(CharacterGroup.BuyOnly, false, 0f), open = Card(CharacterGroup.Default, true, 5f);
        var roster = new GameObject("Roster");
        roster.SetActive(false);
        var focus = roster.AddComponent<FocusedCharacter>();
        focus.cards = new[] { locked, open };
        focus.cardTransforms = new[] { locked.transform, open.transform };
        focus.maxIndex = 1;
        var name = roster.AddComponent<CharacterNameLabel>();
        UILabel info = focus.Child<UILabel>("Info");
        name.Set("label", roster.AddComponent<UILabel>()).Set("infoLabel", info);
        roster.SetActive(true);

        locked.transform.position = new Vector3(-5f, 0f, 0f);
        open.transform.position = Vector3.zero;
        Host.RunSeconds(0.5f);

        Assert.False(info.enabled);
    }
}
