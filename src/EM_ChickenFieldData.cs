using UnityEngine;

/// <summary>
/// Data table that EM_DataManager loads; nothing reads it yet.
/// </summary>
public class EM_ChickenFieldData : ScriptableObject
{
}
