/*
 * Fills a two-column list row; setting the right text also copies its font size to the left label
 * so both columns match.
 */
using UnityEngine;

public class ValvorioListItemUI : MonoBehaviour
{
    [SerializeField] UILabel leftLabel;
    [SerializeField] UILabel rightLabel;

    public void setLeft(string _leftText)
    {
        leftLabel.text = _leftText;
    }

    public void setRight(string _rightText)
    {
        rightLabel.text = _rightText;
        leftLabel.fontSize = rightLabel.fontSize;
    }
}
