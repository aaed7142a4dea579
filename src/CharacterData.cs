/// <summary>
/// リソースからロードされた情報をデータ化して保持する
/// </summary>

public class CharacterData
{
	/// <summary>
	/// Filled from the CharacterDataComponent on a resource prefab; isUnlocked starts false and
	/// CharacterSelector.load sets it.
	/// </summary>
	public CharacterID		id;
	public CharacterGroup	characterGroup;
	public string			name;
	public string			displayName;
	public bool				isUnlocked;
	//-------------------------------------------------
	public CharacterData(CharacterDataComponent _dataComponent)
	{
		this.id = _dataComponent.id;
		this.characterGroup	= _dataComponent.characterGroup;
		this.name = _dataComponent.name;
		this.displayName = _dataComponent.displayName;
	}
	//-------------------------------------------------
	public static bool isCharacterUnlocked(CharacterData _data)
	{
		return _data.isUnlocked;
	}
	//-------------------------------------------------
	public static bool isCharacterUnlockableForFree(CharacterData _data)
	{
		return _data.characterGroup == CharacterGroup.Default;
	}
	//-------------------------------------------------
	public static System.Predicate<CharacterData> isMatchingID(CharacterID _id)
    {
        // Returns a closure that captures _id, so each call builds a predicate for one ID.
        return _x => _x.id.Equals(_id);
    }
}
