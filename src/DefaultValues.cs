/*
 * Serves shared UI defaults through static getters that all read one instance: fonts, sprite
 * atlases, button background settings and label styles. The instance is loaded from a prefab in a
 * Resources folder on the first getter call and then cached, so the prefab must carry this
 * component.
 */
using UnityEngine;

public class DefaultValues : MonoBehaviour {
	public Font menuFont;
	public Font ingameFont;

	public UIAtlas spriteAtlas;
	public UIAtlas spriteAtlasPointFilter;

	public UIAtlas buttonBackgroundAtlas;
	public string buttonBackgroundSpriteName;
	public Color buttonBackgroundTintColor;

	/// <summary>
	/// Indexed by the LABEL_STYLE_INDEX constants, so it needs at least four entries for
	/// getLabelStyle to cover every style.
	/// </summary>
	public LabelStyle[] labelStyles;

	public const int LABEL_STYLE_INDEX_MENU = 0;
	public const int LABEL_STYLE_INDEX_INGAME = 1;
	public const int LABEL_STYLE_INDEX_INGAME_SMALL = 2;
	public const int LABEL_STYLE_INDEX_MENU_LARGE = 3;

	// Singleton part
	private const string PREFAB_PATH = "DefaultValues";
	private static DefaultValues m_Instance = null;
	private static DefaultValues Instance {
		get {
			if(m_Instance == null) {
				// If no prefab exists at PREFAB_PATH, Load returns null and the GetComponent call
				// here throws.
				m_Instance = Resources
					.Load<GameObject>(PREFAB_PATH)
					.GetComponent<DefaultValues>();
			}
			return m_Instance;
		}
		set {
			m_Instance = value;
		}
	}

	// Data getters
	public static LabelStyle getLabelStyle(ValvorioLabel.Style _style) {
		// Default, MenuUI and any unlisted style all map to index 0. For example, IngameUISmall
		// reads labelStyles[2].
		switch(_style) {
		case ValvorioLabel.Style.Default:
		case ValvorioLabel.Style.MenuUI:
			return Instance.labelStyles[LABEL_STYLE_INDEX_MENU];
		case ValvorioLabel.Style.IngameUI:
			return Instance.labelStyles[LABEL_STYLE_INDEX_INGAME];
		case ValvorioLabel.Style.IngameUISmall:
			return Instance.labelStyles[LABEL_STYLE_INDEX_INGAME_SMALL];
		case ValvorioLabel.Style.MenuUILarge:
			return Instance.labelStyles[LABEL_STYLE_INDEX_MENU_LARGE];
		default:
			return Instance.labelStyles[LABEL_STYLE_INDEX_MENU];
		}
	}

	public static UIAtlas getButtonBackgroundAtlas() {
		return Instance.buttonBackgroundAtlas;
	}
	public static Color getButtonBackgroundColor() {
		return Instance.buttonBackgroundTintColor;
	}
	public static string getButtonBackgroundSpriteName() {
		return Instance.buttonBackgroundSpriteName;
	}

	public static Font getDefaultFont() {
		return Instance.menuFont;
	}
	public static Font getIngameFont() {
		return Instance.ingameFont;
	}

	public static UIAtlas getDefaultAtlas() {
		return Instance.spriteAtlas;
	}
	public static UIAtlas getPointFilterAtlas() {
		return Instance.spriteAtlasPointFilter;
	}

	// Data containers
	public class SpriteStyle {
		public UIAtlas atlas;
		public string spriteName;
		public Color colorTint;
	}
}
