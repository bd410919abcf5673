/*
 * Runs a turn-based battle between the player's monster and an enemy monster. StartBattle puts the
 * game into battle state, hides the world controls, shows the battle panel and starts the player's
 * turn. Each turn coroutine waits for turn to change, drains the time bar, then starts the other
 * side's turn, so the two sides alternate. EndBattle stops every coroutine and restores normal
 * state. Other components reach this instance through the Game registry.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Battle : MonoBehaviour
{
    public enum Turn { Player, Enemy }

    /// <summary>
    /// Invoked at the start of EndBattle, while playerMonster and enemyMonster are still set.
    /// </summary>
    public Action onBattleEnded;

    [HideInInspector]
    public Monster playerMonster;

    [HideInInspector]
    public Monster enemyMonster;

    [SerializeField]
    private BattlePanel _panel;

    [Space]

    [SerializeField]
    private float _time;

    [SerializeField]
    private Image _timebar;

    public Turn turn;

    private void Awake()
    {
        Game.Add<Battle>(this);
    }

    private void OnDestroy()
    {
        Game.Remove<Battle>(this);
    }

    public void StartBattle(Monster enemyMonster)
    {
        Game.state = GameState.Battle;

        Player player = Game.Get<Player>();
        playerMonster = player.GetComponent<Monster>();
        this.enemyMonster = enemyMonster;

        ActionButton actionBtn = Game.Get<ActionButton>();
        actionBtn.SetActive(false);

        ControlsPanel controls = Game.Get<ControlsPanel>();
        controls.SetActive(false);

        _panel.SetButtons();
        _panel.SetActive(true);

        StartTurn(Turn.Player);
    }

    public void EndBattle()
    {
        // Stops the running turn coroutine so no further turn starts after the battle is over.
        StopAllCoroutines();

        if (onBattleEnded != null)
            onBattleEnded();

        playerMonster = null;
        enemyMonster = null;
        _panel.SetActive(false);

        ControlsPanel controls = Game.Get<ControlsPanel>();
        controls.SetActive(true);

        Game.state = GameState.Normal;
    }

    public void StartTurn(Turn turn)
    {
        this.turn = turn;
        StartCoroutine(TurnCoroutine());
    }

    IEnumerator TurnCoroutine()
    {
        switch (turn)
        {
            case Turn.Player:
                yield return PlayersTurn();
                break;

            case Turn.Enemy:
                yield return EnemiesTurn();
                break;
        }
    }

    IEnumerator PlayersTurn()
    {
        BattlePanel panel = Game.Get<BattlePanel>();
        panel.ActiveButtons(true);

        // Waits until other code changes turn away from Player; nothing in this method changes it.
        while (turn == Turn.Player)
            yield return null;

        panel.ActiveButtons(false);
        yield return Timebar();
        StartTurn(Turn.Enemy);
    }

    IEnumerator EnemiesTurn()
    {
        enemyMonster.EnemyAction();

        while (turn == Turn.Enemy)
            yield return null;

        yield return Timebar();
        StartTurn(Turn.Player);
    }

    IEnumerator Timebar()
    {
        _timebar.fillAmount = 1;

        while (_timebar.fillAmount > 0)
        {
            // Drains the bar from full at _time per second, so a _time of 0.5 takes two seconds;
            // _time must be positive or the wait never ends.
            _timebar.fillAmount = Mathf.MoveTowards(_timebar.fillAmount, 0, Time.deltaTime * _time);
            yield return null;
        }
    }
}
