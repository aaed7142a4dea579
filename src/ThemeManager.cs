using UnityEngine;
using System;

/// <summary>
/// Holds the current colour palette and announces changes. It cycles to the next palette when its
/// event arrives.
/// </summary>
public class ThemeManager : MonoBehaviour {

	public static event System.Action<ColorPalette> paletteChangedEvent;
	private static ColorPalette m_currentPalette;

	private static ThemeManager Instance;

	public static ColorPalette currentPalette {
		get {
			// The first read while no palette is set creates the manager and sets the default palette.
			if(Instance == null && m_currentPalette == null) {
				initialize();
			}
			return m_currentPalette;
		}
		set {
			m_currentPalette = value;
			if(paletteChangedEvent != null) { paletteChangedEvent(m_currentPalette); }
		}
	}


	public static void initialize() {
		// Outside play mode no object is created.
		if(Instance == null && Application.isPlaying) {
			GameObject myGO = new GameObject("ThemeManager");
			Instance = myGO.AddComponent<ThemeManager>();
		}

		currentPalette = ColorLibrary.getPalette(PaletteID.SmashyRed);
	}


	private void Awake() {
		EventManager.StartListening(ValvorioEvent.Foo, changePalette);
	}


	private void OnDestroy() {
		EventManager.StopListening(ValvorioEvent.Foo, changePalette);
	}


	private static void changePalette() {
		Array ids = Enum.GetValues(typeof(PaletteID));
		int endIndex = ids.Length - 1;
		int currentIndex = 0;

		// Get current id
		currentIndex = (int)currentPalette.id;

		// Set next id
		currentIndex++;
		if(currentIndex > endIndex) {
			currentIndex = 0;
		}

		currentPalette = ColorLibrary.getPalette((PaletteID)ids.GetValue(currentIndex));
	}
}
