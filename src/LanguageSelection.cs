using UnityEngine;

/// <summary>
/// Very simple interaction script that lets you select the starting language from a popup list.
/// Actual language values are set on the list's items within the inspector.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	private UIPopupList mList;

	void Awake ()
	{
		mList = GetComponent<UIPopupList>();
		// Filled in Awake, before Start adds the change handler, so setting the initial value does
		// not write back to Localization.language.
		Refresh();
	}

	void Start ()
	{
		// UIPopupList.current is the list raising this change.
		EventDelegate.Add(mList.onChange, () => {Localization.language = UIPopupList.current.value;});
	}


	/// <summary>
	/// Localization has changed -- refresh the list.
	/// </summary>

	public void Refresh ()
	{
		if (mList != null && Localization.knownLanguages != null)
		{
			mList.Clear();
			
			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);
            
			mList.value = Localization.language;
		}
	}
}
