/*
 * Registers the controls object with Game while it exists and lets others show or hide it.
 */
using UnityEngine;

public class ControlsPanel : MonoBehaviour
{
    void Awake()
    {
        Game.Add<ControlsPanel>(this);
    }

    private void OnDestroy()
    {
        Game.Remove<ControlsPanel>(this);
    }

    public void SetActive(bool value)
    {
        gameObject.SetActive(value);
    }
}
