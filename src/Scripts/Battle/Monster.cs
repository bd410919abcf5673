/*
 * Holds a fighter's health and wild meters, draws them as image fills and raises onKilled or
 * onTamed when a meter reaches zero. Attack lowers health and Warmth lowers wildness. EnemyAction
 * lets the enemy pick an action and hand the turn back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Monster : MonoBehaviour
{
    public Action onKilled;
    public Action onTamed;

    [Header("Stats")]

    [SerializeField]
    private float _health;

    [SerializeField]
    private float _maxHealth;

    [SerializeField]
    private float _wild;

    [SerializeField]
    private float _maxWild;

    [Header("UI")]

    [SerializeField]
    private Image _healthUI;

    [SerializeField]
    private Image _wildUI;

    [Header("Actions")]

    [SerializeField]
    private MonsterAction[] _actions;

    public float maxHealth
    {
        get { return _maxHealth; }
        set { _maxHealth = value; }
    }

    public MonsterAction[] actions
    {
        get { return _actions; }
    }

    private void Awake()
    {
        Initialize();
    }

    public void Initialize()
    {
        _health = _maxHealth;
        UpdateHealthUI();

        _wild = _maxWild;
        UpdateWildUI();
    }

    public void Heal(float amount)
    {
        _health = Mathf.Min(_maxHealth, _health + amount);
        UpdateHealthUI();
    }

    public void Attack(float attack)
    {
        _health = Mathf.Max(0, _health - attack);

        // Fires whenever health ends at zero, including a hit on a monster already at zero, and
        // before the bar is redrawn.
        if (_health == 0 && onKilled != null)
            onKilled();

        UpdateHealthUI();
    }

    public void Warmth(float warmth)
    {
        _wild = Mathf.Max(0, _wild - warmth);

        if (_wild == 0 && onTamed != null)
            onTamed();

        UpdateWildUI();
    }

    public void UpdateHealthUI()
    {
        // Shows the remaining fraction, so 30 of 60 health fills half the image.
        _healthUI.fillAmount = _health / _maxHealth;
    }

    public void UpdateWildUI()
    {
        if (null == _wildUI)
            return;

        _wildUI.fillAmount = _wild / _maxWild;
    }

    public void EnemyAction()
    {
        Battle battle = Game.Get<Battle>();
        // Integer Random.Range excludes its maximum, so every action index is equally likely.
        int randomAction = UnityEngine.Random.Range(0, _actions.Length);
        _actions[randomAction].Use(battle.playerMonster);
        // Handing the turn back ends the wait in Battle's EnemiesTurn.
        battle.turn = Battle.Turn.Player;
    }
}
