using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(RCCDashboardInputs))]
/// <summary>
/// Controls the UI dashboard elements with the car controller.
/// </summary>
public class RCCUIDashboardDisplay : MonoBehaviour {

    RCCDashboardInputs inputs;

    public Text KMHLabel;
    public Image nitroBar;

    void Start() {

        // Getting all required values at start.
        inputs = GetComponent<RCCDashboardInputs>();
        StartCoroutine("LateDisplay");

    }

    IEnumerator LateDisplay() {

        while (true) {

            // Refreshes the label about 25 times a second instead of every frame, until the object
            // is deactivated or destroyed.
            yield return new WaitForSeconds(.04f);
            KMHLabel.text = inputs.KMH.ToString("0") + " KMH";

        }

    }

}
