using UnityEngine;

/// <summary>
/// Holds the mobile buttons and switches the camera.
/// </summary>
public class RCCMobileButtons : MonoBehaviour {

    public GameObject gasButton;
    public GameObject brakeButton;
    public GameObject leftButton;
    public GameObject rightButton;
    public GameObject boostButton;

    public void ChangeCamera() {
        // Does nothing when the scene holds no RCCCamManager, so the button may exist without one.
        if (FindObjectOfType<RCCCamManager>()) {
            FindObjectOfType<RCCCamManager>().ChangeCamera();
        }
    }
}
