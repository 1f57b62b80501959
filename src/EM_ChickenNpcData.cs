using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The egg buyers who haggle in the egg deals, picked by EM_GameSystem.EggDealNpcNum.
/// </summary>
public class EM_ChickenNpcData : ScriptableObject
{
    public List<NpcData> List = new List<NpcData>();

    [System.Serializable]
    public class NpcData
    {
        public string npcName;
        public string npcName_Eng;
        public string npcSkillName;
        public string npcSkillName_Eng;
        public float npcDealCoolTime; // 기본 클릭 쿨타임(초)
        public float npcDealForce; // 기본 클릭으로 내리는 가격
        public float npcSkillCoolTime; // 스킬 쿨타임(초)
        public float npcSkillForce; // 스킬로 내리는 가격
    }
}
