/*
 * Moves the player and owns its Monster, whose maximum health grows with the saved level. Outside
 * battles it regenerates health and reads direction input each frame; in battle state Update does
 * nothing. When its monster is killed it gains a level, reloads the current scene and shows a
 * rewarded video ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Player : MonoBehaviour
{
    [Header("Main")]

    [SerializeField]
    private float _speed;

    [SerializeField]
    private Rigidbody2D _rigidbody;

    [SerializeField]
    private Monster _monster;

    private Vector2 move;

    private void Awake()
    {
        Game.Add<Player>(this);
        Game.state = GameState.Normal;
        SetMaxHealth();
        // Initialize runs after SetMaxHealth so health starts full at the level-based maximum.
        _monster.Initialize();
    }

    private void OnDestroy()
    {
        Game.Remove<Player>(this);
    }

    private void Update()
    {
        switch (Game.state)
        {
            case GameState.Normal:
                // Regenerates 1% of max health per second, for example 0.55 per second at a
                // maximum of 55.
                float regen = _monster.maxHealth * 0.01f;
                _monster.Heal(Time.deltaTime * regen);
                MoveInput();
                Move();
                break;
        }
    }

    private void OnEnable()
    {
        _monster.onKilled += OnKilled;
    }

    private void OnDisable()
    {
        _monster.onKilled -= OnKilled;
    }

    private void Move()
    {
        _rigidbody.velocity = move * _speed;
    }

    private void MoveInput()
    {
        move.y = PolarityButton(Game.up, Game.down);
        move.x = PolarityButton(Game.right, Game.left);
    }

    private float PolarityButton(bool positive, bool negative)
    {
        // Up wins over down and right over left when both are held.
        if (positive) return 1;
        if (negative) return -1;
        return 0;
    }

    public void SetMaxHealth()
    {
        // Adds 10% of the base 50 per level, so level 1 gives 55 and level 10 gives 100.
        float health = Game.playerMaxHealth * (0.1f * Data.level);
        _monster.maxHealth = Game.playerMaxHealth + health;
    }

    void OnKilled()
    {
        Data.level++;
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);
        Advertisement.Show("rewardedVideo");
    }
}
