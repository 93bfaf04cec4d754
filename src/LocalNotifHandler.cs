/*
 * Schedules a reminder notification and rewards launches that come from a notification. At Start
 * it reads the pending notifications, asks for the ID of the notification that launched the app,
 * and schedules a new one only when none is pending.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalNotifHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
		List<LocalNotificationTemplate> pending = SA_Singleton<AndroidNotificationManager>.instance.LoadPendingNotifications(false);
		// Subscribes before the request so the result is not missed, and unsubscribes in
		// OnDestroy.
		SA_Singleton<AndroidNotificationManager>.instance.OnNotificationIdLoaded +=  OnNotificationIdLoaded;
		SA_Singleton<AndroidNotificationManager>.instance.LocadAppLaunchNotificationId();
		// Only when nothing is pending, so repeated launches do not stack notifications.
		if(pending.Count == 0){
			SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification("Logo Quiz 2", "You get 50 coins, Play now" ,259200);
		}
	}

	void OnNotificationIdLoaded(int notificationid) {
		// Any ID other than -1 grants 50 coins with a toast.
		if(notificationid != -1) {
			GlobalValue.AddCoin (50);
			SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("Coin add 50", 3);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy () {
		SA_Singleton<AndroidNotificationManager>.instance.OnNotificationIdLoaded -= OnNotificationIdLoaded;
	}
}
