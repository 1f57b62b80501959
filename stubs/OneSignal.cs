// Stand-in for the OneSignal push service (not on these machines): Init keeps the handler, and a push
// handed to Receive (the player's push command) calls it.
using System.Collections.Generic;

public static class OneSignal
{
    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

    static NotificationReceived notificationReceived;

    public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate)
    {
        notificationReceived = inNotificationDelegate;
    }

    public static void Receive(string message, Dictionary<string, object> additionalData)
    {
        notificationReceived?.Invoke(message, additionalData, true);
    }
}
