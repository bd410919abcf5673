/*
 * Builds the battle's skill buttons from the player monster's own actions, followed by the wild
 * skills that Data reports as learned, and turns a click into the player's move and then the
 * enemy's turn.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattlePanel : MonoBehaviour
{
    [SerializeField]
    private ButtonUI[] _buttons;

    [SerializeField]
    private MonsterAction[] _skills;

    private int filled;

    void Awake()
    {
        Game.Add<BattlePanel>(this);
        SetActive(false);
    }

    private void OnDestroy()
    {
        Game.Remove<BattlePanel>(this);
    }

    public void SetButtons()
    {
        Battle battle = Game.Get<Battle>();
        // A copy, so adding learned skills never grows the monster's own action list.
        List<MonsterAction> skills = new List<MonsterAction>(battle.playerMonster.actions);

        for (int i = 0; i < _skills.Length; i++)
            if (Data.GetSkill(_skills[i].name))
                skills.Add(_skills[i]);

        // Skills beyond the number of buttons are dropped, and filled also limits ActiveButtons,
        // so unused buttons stay hidden.
        filled = Mathf.Min(skills.Count, _buttons.Length);
        for (int i = 0; i < _buttons.Length; i++)
        {
            if (i >= filled)
            {
                _buttons[i].SetActive(false);
                continue;
            }

            MonsterAction skill = skills[i];
            // skill is declared inside the loop, so each button's lambda keeps its own skill.
            _buttons[i].SetText(skill.name).Bind(() => Use(skill));
        }
    }

    private void Use(MonsterAction skill)
    {
        Battle battle = Game.Get<Battle>();
        skill.PlayerUse(battle.enemyMonster);
        battle.turn = Battle.Turn.Enemy;
    }

    public void ActiveButtons(bool value)
    {
        for (int i = 0; i < filled; i++)
            _buttons[i].SetActive(value);
    }

    public void SetActive(bool value)
    {
        gameObject.SetActive(value);
    }
}
