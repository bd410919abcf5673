/*
 * Provides chainable text, visibility and click binding for a UI button without registering it in
 * Game.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ButtonUI : MonoBehaviour
{
    [SerializeField]
    private Button _buttonComponent;

    [SerializeField]
    private Text _textComponent;

    private void Reset()
    {
        // Fills the references from this object and its children when the component is reset in
        // the editor.
        _buttonComponent = GetComponent<Button>();
        _textComponent = GetComponentInChildren<Text>();
    }

    public ButtonUI Bind(UnityAction action)
    {
        _buttonComponent.onClick.RemoveAllListeners();
        _buttonComponent.onClick.AddListener(action);
        return this;
    }

    public ButtonUI SetActive(bool value)
    {
        gameObject.SetActive(value);
        return this;
    }

    public ButtonUI SetText(string text)
    {
        _textComponent.text = text;
        return this;
    }
}
