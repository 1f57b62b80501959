using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The farm levels 1 to 500; entry N-1 holds level N's bonus egg price.
/// </summary>
public class EM_ChickenLevelData : ScriptableObject
{
    public List<LevelData> List = new List<LevelData>();

    [System.Serializable]
    public class LevelData
    {
        public int bonusPrice;
    }
}
