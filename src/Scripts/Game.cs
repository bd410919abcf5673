/*
 * Holds global state: the game state, combined keyboard and on-screen direction input, and a
 * registry where components add themselves so others can fetch them by type.
 */
using System.Collections.Generic;
using UnityEngine;

public enum GameState { Normal, Battle }
public enum Direction { Up, Down, Left, Right }

public static class Game
{
    public static readonly float playerMaxHealth = 50;
    static List<Object> objects = new List<Object>();

    public static bool upDirection;
    public static bool downDirection;
    public static bool rightDirection;
    public static bool leftDirection;

    /// <summary>
    /// Each direction is held when its WASD key is down or when its on-screen flag, set through
    /// SetDirection, is true.
    /// </summary>
    public static bool up { get { return Input.GetKey(KeyCode.W) || upDirection; } }
    public static bool down { get { return Input.GetKey(KeyCode.S) || downDirection; } }
    public static bool right { get { return Input.GetKey(KeyCode.D) || rightDirection; } }
    public static bool left { get { return Input.GetKey(KeyCode.A) || leftDirection; } }

    public static bool noDirectionButton { get { return !up && !down && !left && !right; } }
    public static bool directionButton { get { return up || down || left || right; } }

    public static GameState state;

    public static void SetDirection(Direction direction, bool value)
    {
        switch (direction)
        {
            case Direction.Up: upDirection = value; break;
            case Direction.Down: downDirection = value; break;
            case Direction.Right: rightDirection = value; break;
            case Direction.Left: leftDirection = value; break;
        }
    }

    public static void Add<T>(T value) where T : Object
    {
        // Skips duplicates so each object is listed once.
        if (objects.Contains(value))
            return;

        objects.Add(value);
    }

    public static void Remove<T>(T value) where T : Object
    {
        objects.Remove(value);
    }

    public static T Get<T>() where T : Object
    {
        // Returns the first registered object assignable to T, or null when none is registered.
        return objects.Find(o => o is T) as T;
    }
}
