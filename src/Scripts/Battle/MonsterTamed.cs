/*
 * Shows this object only once the monster with the same id is tamed.
 */
using UnityEngine;

public class MonsterTamed : MonoBehaviour
{
    [SerializeField]
    private int _id;

    private void Awake()
    {
        gameObject.SetActive(Data.GetTamed(_id));
    }
}
