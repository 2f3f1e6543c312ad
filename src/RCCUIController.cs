/*
 * Turns a held UI button into a value ramping between 0 and 1, moving by sensitivity per second up
 * while pressed and down when released.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Smooths the input of a button while it is pressed.
/// </summary>
public class RCCUIController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    public float input = 0f;

    private bool pressing = false;
    public float sensitivity = 3f;

    public void OnPointerDown(PointerEventData eventData) {
        pressing = true;
    }

    public void OnPointerUp(PointerEventData eventData) {
        pressing = false;
    }

    void Update() {

        if (pressing)
            input += Time.deltaTime * sensitivity;
        else
            input -= Time.deltaTime * sensitivity;

        // With sensitivity 3, going from 0 to 1 takes about a third of a second.
        if (input < 0f)
            input = 0f;

        if (input > 1f)
            input = 1f;

    }

}
