/*
 * Each time the popup is enabled, it shows the shared EM_GameSystem.systemPopText and then hides
 * itself after lifeTime seconds. The text is read at enable time, so set systemPopText before
 * activating the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EM_SystemTextPopUp : MonoBehaviour {

    // **** Public **** //
    // 변수[유니티표시]
    public Text systemPopText;
    
    public float lifeTime;

    // **** Public Method **** //
    public void OnEnable()
    {
        StartCoroutine(SystemPopTextRun());
        systemPopText.text = EM_GameSystem.systemPopText;
    }

    IEnumerator SystemPopTextRun()
    {
        yield return new WaitForSeconds(lifeTime);
        gameObject.SetActive(false);
    }
}   
