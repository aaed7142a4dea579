/*
 * Holds a theme as an ordered list of colors and gives names to fixed slots in that list. Slots 0
 * to 3 are background, primary, secondary and effect. They are read directly, so the list needs at
 * least four entries. Slots 4 to 8 are optional: when the list is too short, each one reads and
 * writes primary instead, except slot 4, which falls back to background. GetDefault builds a
 * four-color palette, so on it every optional property goes to its fallback slot.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ColorPalette {
	public PaletteID id;
	public List<Color> colors;

	/// <summary>
	/// Copies the id and builds a new list from the colors, so adding, removing or replacing
	/// entries in the copy does not touch the original's list.
	/// </summary>
	public ColorPalette duplicate() {
		ColorPalette copy = new ColorPalette();
		copy.id = this.id;
		copy.colors = new List<Color>(this.colors);

		return copy;
	}


	// CONVENIENCE SETTERS AND GETTERS
	// Background color
	public Color background {
		get {
			return colors[0];
		}
		set {
			colors[0] = value;
		}
	}


	// Almost background color
	public Color backgroundDimmed {
		get {
			// Slot 8 exists only with nine or more entries. On a shorter palette, setting this
			// property changes primary.
			if(colors.Count >= 9) {
				return colors[8];
			}
			else {
				return primary;
			}
		}
		set {
			if(colors.Count >= 9) {
				colors[8] = value;
			}
			else {
				primary = value;
			}
		}
	}


	// Transparent dim background
	public Color transparentBackground {
		get {
			if(colors.Count >= 5) {
				return colors[4];
			}
			else {
				return background;
			}
		}
		set {
			if(colors.Count >= 5) {
				colors[4] = value;
			}
			else {
				background = value;
			}
		}
	}


	// Text color
	public Color text {
		get {
			if(colors.Count >= 6) {
				return colors[5];
			}
			else {
				return primary;
			}
		}
		set {
			if(colors.Count >= 6) {
				colors[5] = value;
			}
			else {
				primary = value;
			}
		}
	}


	// Panel color
	public Color panel {
		get {
			if(colors.Count >= 7) {
				return colors[6];
			}
			else {
				return primary;
			}
		}
		set {
			if(colors.Count  >= 7) {
				colors[6] = value;
			}
			else {
				primary = value;
			}
		}
	}


	// Panel highlight color
	public Color panelHighlight {
		get {
			if(colors.Count >= 8) {
				return colors[7];
			}
			else {
				return primary;
			}
		}
		set {
			if(colors.Count >= 8) {
				colors[7] = value;
			}
			else {
				primary = value;
			}
		}
	}


	// Main color
	public Color primary {
		get {
			return colors[1];
		}
		set {
			colors[1] = value;
		}
	}


	// Color for effects
	public Color secondary {
		get {
			return colors[2];
		}
		set {
			colors[2] = value;
		}
	}


	// Bright "danger" color
	public Color effect {
		get {
			return colors[3];
		}
		set {
			colors[3] = value;
		}
	}


	public static ColorPalette GetDefault() {
		ColorPalette defaultPalette = new ColorPalette();
		// Starts with four entries, so the setters below can assign slots 0 to 3 by index without
		// growing the list.
		defaultPalette.colors = new List<Color>(new Color[4]);

		Color newColor = Color.clear;
		ColorUtility.TryParseHtmlString("#FFFFFFFF", out newColor); // White
		defaultPalette.background = newColor;

		ColorUtility.TryParseHtmlString("#ED7426FF", out newColor); // Orange
		defaultPalette.primary = newColor;

		ColorUtility.TryParseHtmlString("#FDC700FF", out newColor); // Yellow
		defaultPalette.secondary = newColor;

		ColorUtility.TryParseHtmlString("#4FAD32FF", out newColor); // Green
		defaultPalette.effect = newColor;

		return defaultPalette;
	}
}
