/*
 * Wraps the context action button, registered in Game so scripts can retarget it with chained
 * SetText, SetActive and Bind calls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ActionButton : MonoBehaviour
{
    [SerializeField]
    private Button _buttonComponent;

    [SerializeField]
    private Text _textComponent;

    private void Reset()
    {
        _buttonComponent = GetComponent<Button>();
        _textComponent = GetComponentInChildren<Text>();
    }

    void Awake()
    {
        Game.Add<ActionButton>(this);
        // Starts hidden until a trigger such as an enemy shows it.
        SetActive(false);
    }

    private void OnDestroy()
    {
        Game.Remove<ActionButton>(this);
    }

    public ActionButton Bind(UnityAction action)
    {
        // Removing old listeners first means a click runs only the most recently bound action.
        _buttonComponent.onClick.RemoveAllListeners();
        _buttonComponent.onClick.AddListener(action);
        return this;
    }

    public ActionButton SetActive(bool value)
    {
        gameObject.SetActive(value);
        return this;
    }

    public ActionButton SetText(string text)
    {
        _textComponent.text = text;
        return this;
    }
}
