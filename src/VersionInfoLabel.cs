/*
 * Writes the build's version and build date onto a label at start, as two lines prefixed VER and
 * BUILD.
 */
using UnityEngine;

public class VersionInfoLabel : MonoBehaviour
{
    [SerializeField] private ValvorioLabel label;

    private void Reset()
    {
        label = GetComponent<ValvorioLabel>();
    }

    private void Start()
    {
        BuildHelper helper = BuildHelper.getInstance();
        label.setText("VER " + helper.getVersion() + "\nBUILD " + helper.getBuildDateString());
    }
}
