/*
 * Looks up colour palettes by PaletteID through a static accessor on the ColorLibrary component of
 * a Resources prefab. getPalette builds the id dictionary from palettes on first use and reuses it
 * after that, so later changes to the list need rebuildDictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColorLibrary : MonoBehaviour
{
	#region constants

	private const string PREFAB_PATH = "ColorLibrary";

	#endregion

	private static ColorLibrary m_Instance;
	public static ColorLibrary Instance
	{
		get
		{
			if(m_Instance != null) return m_Instance;
			
			var prefab = Resources.Load<GameObject>(PREFAB_PATH);
			// Uses the component on the loaded prefab asset; if nothing loads, prefab is null and
			// this line throws.
			m_Instance = prefab.GetComponent<ColorLibrary>();
			
			return m_Instance;
		}
		private set
		{
			m_Instance = value;
		}
	}

	#region public variables

	public List<ColorPalette> palettes;

	#endregion

	Dictionary<PaletteID, ColorPalette> paletteDictionary;

	public static void rebuildDictionary()
	{
		Instance.paletteDictionary = new Dictionary<PaletteID, ColorPalette>();
		int length = m_Instance.palettes.Count;
		ColorPalette palette;
		for(int i = 0; i < length; i++)
		{
			palette = m_Instance.palettes[i];
			// A repeated palette id makes Add throw.
			m_Instance.paletteDictionary.Add(palette.id, palette);
		}
	}

	public static ColorPalette getPalette(PaletteID _id)
	{
		//If our dictionary is not built, build it now
		if(Instance.paletteDictionary == null) rebuildDictionary();

		ColorPalette palette = null;
		if(m_Instance.paletteDictionary.TryGetValue(_id, out palette))
			return palette;
		
		return null;
	}
}
