/*
 * Static event raised once the battlefield opening show finishes; raising it with no subscribers
 * does nothing, because the null check skips the call.
 */
using UnityEngine;


class EventCenter
{
    public class Battlefield
    {
        public delegate void OpeningShowCompletedHandler();
        public static event OpeningShowCompletedHandler OpeningShowCompletedEvent;

        public static void RaiseOpeningShowCompletedEvent()
        {
            if (OpeningShowCompletedEvent != null)
            {
                OpeningShowCompletedEvent();
            }
        }
    }
}
