/*
 * Turns its GameObject off once stopTime seconds have passed after every enable. The timer runs
 * again on each reactivation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EM_StopSound : MonoBehaviour
    {
    /* **** Public **** */
    // 변수[유니티표시]
    public float stopTime;

    /* **** OnEnable **** */
    private void OnEnable()
    {
        StartCoroutine(TimeStop());
    }
    IEnumerator TimeStop()
    {
        yield return new WaitForSeconds(stopTime);
        gameObject.SetActive(false);
    }
}
