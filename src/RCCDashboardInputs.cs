using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stores input values that send from dashboard to the CarController.
/// </summary>
public class RCCDashboardInputs : MonoBehaviour {

    public enum UIType { UI, NGUI }

    public UIType _UIType;

    public GameObject RPMNeedle;
    public GameObject KMHNeedle;

    internal RectTransform RPMNeedleUI;
    internal RectTransform KMHNeedleUI;
    internal GameObject RPMNeedleNGUI;
    internal GameObject KMHNeedleNGUI;

    /// <summary>
    /// RPM, KMH and Gear are read by display components; RCCUIDashboardDisplay shows KMH rounded to
    /// whole units.
    /// </summary>
    internal float RPM;
    internal float KMH;
    internal float Gear;

    public void GetNeedles() {

    }

}
