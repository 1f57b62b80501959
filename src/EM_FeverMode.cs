/*
 * While enabled, sets EM_GameSystem.isFeverMode, raises the first child AudioSource's pitch to 1.5
 * and shows the money text red at 1.2 scale for lifeTime seconds. Afterwards it restores the flag,
 * pitch, colour and scale and deactivates itself, so the next enable starts it again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EM_FeverMode : MonoBehaviour {
	
	public Text moneyText;
	public GameObject eM_SoundManager;
	public float lifeTime;
	
	public void OnEnable(){
		StartCoroutine(FeverModeRun());
	}
	
	IEnumerator FeverModeRun() {
		eM_SoundManager.GetComponentInChildren<AudioSource>().pitch = 1.5f;
		EM_GameSystem.isFeverMode = true;
		moneyText.color = Color.red;
		moneyText.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		yield return new WaitForSeconds (lifeTime);
		EM_GameSystem.isFeverMode = false;
		moneyText.color = Color.black;
		moneyText.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		eM_SoundManager.GetComponentInChildren<AudioSource>().pitch = 1.0f;
		
		gameObject.SetActive(false);
	}
}
