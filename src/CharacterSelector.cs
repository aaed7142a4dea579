/*
 * Keeps a static registry of selectable characters, built from prefabs under the Resources folder
 * "CharacterSelectors" and indexed by name. The selected name and the unlocked names are kept in a
 * DataContainer under key "sc". load builds the list and dictionary, unlocks the default character
 * and any saved names, and falls back to the default when the saved selection is unknown; save
 * writes the unlocked names back. Reading selectedCharacter triggers load while nothing is
 * selected, but the other members use the static collections directly, so load must run first.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


public class CharacterSelector : MonoBehaviour
{
	#region constant
	private const string SAVE_KEY		= "sc";
	private const string PREFAB_PATH	= "CharacterSelectors";
	public const string DEFAULT_CHARACTER			= "Salaryman";
	#endregion
	#region properties
	public static List < CharacterData > characters;
	/// <summary>
	/// ロックされているが無料で開放できるキャラクター
	/// </summary>
    public static List < CharacterData > freeUnlockableCharacters;
    public static event Action characterChangedEvent;
	/// <summary>
	/// Setting the value saves it at once through the container; it is private, so outside code
	/// goes through select.
	/// </summary>
	public static string selectedCharacter
	{
		get
		{
			if(string.IsNullOrEmpty(m_selectedCharacter))
				load();
			return m_selectedCharacter;
		}
		private set
		{
			m_selectedCharacter		= value;
			container.data			= m_selectedCharacter;
			container.save();
		} 
	}
	public static bool areAllCharactersUnlocked
	{
		get
		{
			for(int loop = characters.Count - 1; loop > -1; loop--)
			{
				if(!characters[loop].isUnlocked)
					return false;
			}
			return true;
		}
	}
	public static bool areAllCharactersAtDefaultUnlockStates
	{
		get
		{
			// True when no character besides DEFAULT_CHARACTER is unlocked.
			for(int loop = characters.Count - 1; loop > -1; loop--)
			{
				if(characters[loop].isUnlocked && characters[loop].name != DEFAULT_CHARACTER)
					return false;
			}
			return true;
		}
	}
	#endregion
	#region variables
	private static CharacterSelectionContainer container;
	private static Dictionary < string, CharacterData > characterDictionary;
	private static string m_selectedCharacter;
	#endregion
	#region methods
	//-------------------------------------------------
	public static void load()
	{
		container = DataContainer.create<CharacterSelectionContainer>(SAVE_KEY);

		// With no saved unlock list, only the default character counts as unlocked.
		if(container.unlockedCharacters == null)
			container.unlockedCharacters  = new [] { CharacterSelector.DEFAULT_CHARACTER };
		selectedCharacter					= container.data;

		int count = 0;
        GameObject[] selectionList			= Resources.LoadAll<GameObject>(PREFAB_PATH);
		count								= selectionList.Length;
		characters							= new List<CharacterData>(count);
		characterDictionary					= new Dictionary<string, CharacterData>(count);
        
		CharacterData data;
		for (int loop = 0 ; loop < count; loop ++)
		{
			data							= new CharacterData(selectionList[loop].GetComponent<CharacterDataComponent>());
			if(data.name == DEFAULT_CHARACTER)
				data.isUnlocked				= true;
			characters.Add(data);
			// Characters are keyed by name, so two prefabs with the same name make Dictionary.Add
			// throw.
			characterDictionary.Add(data.name, data);
		}

		// A saved selection whose prefab no longer exists is replaced by the default character and
		// saved.
		if(!characterDictionary.ContainsKey(m_selectedCharacter))
			selectedCharacter				= CharacterSelector.DEFAULT_CHARACTER;

		count = container.unlockedCharacters.Length;
		for(int loop = 0 ; loop < count ; loop ++)
		{
			// Saved names without a matching prefab are skipped.
			if(characterDictionary.TryGetValue(container.unlockedCharacters[loop], out data))
				data.isUnlocked				= true;
		}

		// The filter checks only the Default group, so this list includes such characters whether
		// they are unlocked or not.
		freeUnlockableCharacters			= characters.FindAll(CharacterData.isCharacterUnlockableForFree);
	}
	//-------------------------------------------------
	public static void save()
	{
		var		unlockedCharacters			= characters.FindAll(CharacterData.isCharacterUnlocked);
		int		listLength					= unlockedCharacters.Count;
		container.unlockedCharacters		= new string[listLength];
		// Overwrites the saved list with the names of all characters unlocked now, in the same
		// order as characters.
		for (int loop = listLength - 1; loop > -1; loop --)
		{
			container.unlockedCharacters[loop] = unlockedCharacters[loop].name;
		}
		container.save();
	}
	//-------------------------------------------------
	public static void select(string _character)
	{
		// Choosing the current character again neither saves nor raises characterChangedEvent.
		if(_character == m_selectedCharacter)
			return;
		selectedCharacter = _character;
		if(characterChangedEvent != null)
            characterChangedEvent();
	}
	//-------------------------------------------------
	public static CharacterData getCharacterData(string _characterAssetName)
	{
		CharacterData data;
		if(characterDictionary.TryGetValue(_characterAssetName, out data))
			return data;
		return null;
	}
	#endregion
}
