/*
 * Sets ShowBallInfo's shared rotateBool to false while the object named RotateBtn is held down,
 * and back to true on release or when the pointer leaves it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonPressed : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    // Update is called once per frame
    void Update()
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (this.gameObject.name == "RotateBtn")
        {
            ShowBallInfo._instance.rotateBool = false;
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if (this.gameObject.name == "RotateBtn")
        {
            ShowBallInfo._instance.rotateBool = true;
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        // Dragging off the button while still pressed therefore restores the flag before release.
        if (this.gameObject.name == "RotateBtn")
        {
            ShowBallInfo._instance.rotateBool = true;
        }
    }
    private void btnBack() { }
}
