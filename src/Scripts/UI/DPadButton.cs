/*
 * Turns an on-screen button into a direction key by copying its held state into Game each frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DPadButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    private bool _down;

    [SerializeField]
    private Direction _direction;

    private void Update()
    {
        Game.SetDirection(_direction, _down);
    }

    public void OnPointerDown(PointerEventData data)
    {
        _down = true;
    }

    public void OnPointerUp(PointerEventData data)
    {
        _down = false;
    }

    /// <summary>
    /// Entering counts as pressing, so sliding a pointer onto the button holds it and leaving
    /// releases it.
    /// </summary>
    public void OnPointerEnter(PointerEventData data)
    {
        _down = true;
    }

    public void OnPointerExit(PointerEventData data)
    {
        _down = false;
    }
}
