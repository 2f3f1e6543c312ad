// Stand-ins for the car-physics package's classes that src/ uses and does not hold:
// RCCCarControllerV2 (a car that speeds up, brakes, reverses and rolls along its heading),
// RCCCamManager, RCCCarCamera and RCCCarCameraConfig. No wheels, no steering, no engine sound.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl, engineRunning, useAccelerometerForSteer;
    public float engineTorque = 2000f, maxspeed = 200f, maxEngineRPM = 7000f, minEngineRPM = 1000f;
    // km/h, negative when reversing.
    public float speed, brakeInput;

    public void KillOrStartEngine() { engineRunning = !engineRunning; }

    // The "Player" car takes throttle and brake from the mobile buttons; every other car drives at
    // full throttle.
    void Update()
    {
        float throttle = 1f, dt = Time.deltaTime;
        if (tag == "Player")
        {
            RCCMobileButtons buttons = FindObjectOfType<RCCMobileButtons>();
            throttle = buttons ? buttons.gasButton.GetComponent<RCCUIController>().input : 0f;
            if (buttons)
                brakeInput = buttons.brakeButton.GetComponent<RCCUIController>().input;
        }
        if (!engineRunning || !canControl)
            speed = speed > 0f ? Mathf.Max(speed - 50f * dt, 0f) : Mathf.Min(speed + 50f * dt, 0f);
        else if (brakeInput > 0f && speed <= 0.5f)
            speed = Mathf.Max(speed - brakeInput * 20f * dt, -30f);
        else
            speed = Mathf.Min(speed + (throttle * engineTorque * 0.01f - brakeInput * 100f) * dt, maxspeed);
        transform.position = transform.position + transform.rotation * Vector3.forward * (speed / 3.6f * dt);
        RCCDashboardInputs dashboard = tag == "Player" ? FindObjectOfType<RCCDashboardInputs>() : null;
        if (dashboard)
        {
            dashboard.KMH = speed < 0f ? -speed : speed;
            dashboard.RPM = minEngineRPM + (maxEngineRPM - minEngineRPM) * dashboard.KMH / maxspeed;
        }
    }
}

public class RCCCamManager : MonoBehaviour
{
    public Transform target;
    // 0 chase, 1 top, 2 bumper.
    public int cameraMode;

    public void ChangeCamera() { cameraMode = (cameraMode + 1) % 3; }
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
    public float distance = 6f, height = 2f;

    void LateUpdate()
    {
        if (playerCar)
        {
            transform.position = playerCar.position - playerCar.rotation * Vector3.forward * distance + Vector3.up * height;
            transform.rotation = playerCar.rotation;
        }
    }
}

public class RCCCarCameraConfig : MonoBehaviour
{
    public float distance = 6f, zoomedDistance = 9f;

    public void cameraZoom() { FindObjectOfType<RCCCarCamera>().distance = zoomedDistance; }

    public void cameraZoomEnd() { FindObjectOfType<RCCCarCamera>().distance = distance; }
}
