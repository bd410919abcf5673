/*
 * Drives the player's walking animation from the shared direction input. When no direction is
 * held, it switches the animator off and shows the still sprite facing the last direction moved.
 */
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer _spriteRenderer;

    [SerializeField]
    private Animator _animator;

    public Sprite sprite
    {
        get { return _spriteRenderer.sprite; }
        set { _spriteRenderer.sprite = value; }
    }

    [Space]

    [SerializeField]
    private Sprite _defaultSprite;

    [SerializeField]
    private Sprite _upDefault;

    [SerializeField]
    private Sprite _downDefault;

    [SerializeField]
    private Sprite _leftDefault;

    [SerializeField]
    private Sprite _righDefault;

    private Direction lastDirection;

    private void Update()
    {
        // With the animator disabled while idle, it does not overwrite the still sprite set below.
        _animator.enabled = Game.directionButton;
        SetAnimatorValues();
        SetLastDirection();
        SetDefaultSprite();
    }

    private void SetAnimatorValues()
    {
        _animator.SetBool("Up", Game.up);
        _animator.SetBool("Down", Game.down);
        _animator.SetBool("Left", Game.left);
        _animator.SetBool("Right", Game.right);
        _animator.SetBool("Idle", Game.noDirectionButton);
    }

    private void SetLastDirection()
    {
        if (Game.up)
            lastDirection = Direction.Up;

        else if (Game.down)
            lastDirection = Direction.Down;

        // Horizontal input is checked after vertical, so a diagonal leaves the sprite facing left
        // or right.
        if (Game.left)
            lastDirection = Direction.Left;

        else if (Game.right)
            lastDirection = Direction.Right;
    }

    private void SetDefaultSprite()
    {
        if (Game.directionButton)
            return;

        // lastDirection starts at Up, the enum's first value, so before any input the up sprite is
        // shown.
        switch (lastDirection)
        {
            case Direction.Up: sprite = _upDefault; break;
            case Direction.Down: sprite = _downDefault; break;
            case Direction.Right: sprite = _righDefault; break;
            case Direction.Left: sprite = _leftDefault; break;
        }
    }
}
