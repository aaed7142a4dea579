/*
 * Serializable settings for one label style, selected by index in DefaultValues.
 */
using UnityEngine;
using System;

[Serializable]
public class LabelStyle {
	public string styleName;
	public Font dynamicFont;
	public int fontSize;
	public UILabel.Effect effectStyle;
	public Vector2 effectParameters;
}
