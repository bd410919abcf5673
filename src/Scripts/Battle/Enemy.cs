/*
 * Places a wild monster in the world that the player can fight. It hides itself at load if saved
 * data marks its id as gone, and offers the action button while the player is inside its trigger.
 * Pressing the button starts the shared Battle with this Monster, fades in its UI and walks the
 * player to the battle point. The Monster's killed and tamed events end the battle, raise the
 * saved level, restore player max health and record the monster as gone. Run also ends the battle
 * but keeps the monster and resets its stats.
 */
using System.Collections;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    [SerializeField]
    private int _id;

    [SerializeField]
    private CanvasGroup _canvasGroup;

    [SerializeField]
    private Monster _monster;

    [SerializeField]
    private Transform _battlePoint;

    private float playerPositionSpeed = 2;
    private float canvasUISpeed = 2;
    private bool setPlayerPosition;

    private void Awake()
    {
        // GetMonster defaults to true, so a monster stays visible until OnKilled or OnTamed saves
        // false for its id.
        gameObject.SetActive(Data.GetMonster(_id));
    }

    private void OnEnable()
    {
        _monster.onKilled += OnKilled;
        _monster.onTamed += OnTamed;
    }

    private void OnDisable()
    {
        _monster.onKilled -= OnKilled;
        _monster.onTamed -= OnTamed;
    }

    private void OnTriggerEnter2D (Collider2D o)
    {
        if (!o.CompareTag("Player"))
            return;

        ActionButton actionBtn = Game.Get<ActionButton>();
        actionBtn.SetText("A").SetActive(true).Bind(StartBattle);
    }

    private void OnTriggerExit2D (Collider2D o)
    {
        if (!o.CompareTag("Player"))
            return;

        ActionButton actionBtn = Game.Get<ActionButton>();
        actionBtn.SetActive(false);
    }

    private void Update()
    {
        if (!setPlayerPosition)
            return;

        Player player = Game.Get<Player>();
        // Making the player's collider a trigger lets it reach the battle point without physical
        // collision; Run and EndBattle set it back.
        player.GetComponent<Collider2D>().isTrigger = true;

        Vector2 position = player.transform.position;
        // Moves at playerPositionSpeed units per second; going through Vector2 and back sets the
        // player's z to 0.
        position = Vector3.MoveTowards(position, _battlePoint.position, Time.deltaTime * playerPositionSpeed);
        player.transform.position = position;
    }

    private void StartBattle()
    {
        Battle battle = Game.Get<Battle>();
        battle.StartBattle(_monster);
        ActiveUI(true);
        setPlayerPosition = true;
    }

    public void Run()
    {
        setPlayerPosition = false;
        ActiveUI(false);
        _monster.Initialize();

        Player player = Game.Get<Player>();
        player.GetComponent<Collider2D>().isTrigger = false;

        Battle battle = Game.Get<Battle>();
        battle.EndBattle();
    }

    private void EndBattle()
    {
        setPlayerPosition = false;

        Player player = Game.Get<Player>();
        player.GetComponent<Collider2D>().isTrigger = false;

        gameObject.SetActive(false);

        Battle battle = Game.Get<Battle>();
        battle.EndBattle();
    }

    private void OnKilled()
    {
        EndBattle();
        Data.level++;

        Player player = Game.Get<Player>();
        player.SetMaxHealth();
        Data.SetMonster(_id, false);
    }

    private void OnTamed()
    {
        EndBattle();
        // Taming gives two levels against one for a kill, and SetMaxHealth runs after the increase
        // so the new maximum uses the new level.
        Data.level += 2;

        Player player = Game.Get<Player>();
        player.SetMaxHealth();
        Data.SetMonster(_id, false);
        Data.SetTamed(_id, true);

        // Unlocks every action of the tamed monster as a saved skill, keyed by the action asset's
        // name.
        for (int i = 0; i < _monster.actions.Length; i++)
            Data.SetSkill(_monster.actions[i].name, true);
    }

    public void ActiveUI (bool value)
    {
        StartCoroutine(ActiveUICoroutine(value));
    }

    IEnumerator ActiveUICoroutine (bool value)
    {
        float alpha = value ? 1 : 0;

        // Fades at canvasUISpeed per second, so a full fade from 0 to 1 takes half a second.
        while (_canvasGroup.alpha != alpha)
        {
            float t = Time.deltaTime * canvasUISpeed;
            _canvasGroup.alpha = Mathf.MoveTowards(_canvasGroup.alpha, alpha, t);
            yield return null;
        }
    }
}
