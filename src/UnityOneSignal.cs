/*
 * Registers with OneSignal at start and marks the two UI texts when a push carries a DC or BC key.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnityOneSignal : MonoBehaviour
{
	public UnityEngine.UI.Text pushText1;
	public UnityEngine.UI.Text pushText2;
	
	// Use this for initialization
	void Start ()
	{
		OneSignal.Init("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification);
	}

	public void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) 
	{
		if (additionalData != null) {
			// If both keys arrive, only pushText1 changes, since DC is tested first.
			if (additionalData.ContainsKey("DC")) {
				pushText1.text = "DISCOUNT!";
				
			}else if(additionalData.ContainsKey("BC")){
				pushText2.text = "BONUS CREDITS!";
			}
		}
	}
}
