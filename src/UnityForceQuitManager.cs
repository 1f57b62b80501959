/*
 * Survives scene loads so that game data and PlayerPrefs are written out on quit.
 */
using UnityEngine;

public class UnityForceQuitManager : MonoBehaviour {
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void OnApplicationQuit()
	{
		EM_DataManager.Save();
		PlayerPrefs.Save ();
	}
}
