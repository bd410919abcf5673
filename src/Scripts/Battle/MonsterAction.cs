/*
 * Defines a reusable action asset. Use applies its values unchanged, while PlayerUse multiplies
 * them by the saved level, so attack 5 at level 3 deals 15.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewMonsterAction", menuName = "Monster/Acton")]
public class MonsterAction : ScriptableObject
{
    public float attack;
    public float warmth;

    public void Use(Monster monster)
    {
        monster.Attack(attack);
        monster.Warmth(warmth);
    }

    public void PlayerUse(Monster monster)
    {
        monster.Attack(attack * Data.level);
        monster.Warmth(warmth * Data.level);
    }
}
