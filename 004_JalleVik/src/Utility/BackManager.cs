/*
 * Keeps a shared stack of back-handler groups. AddBack pushes a new BackEvents for callers to
 * subscribe to, Execute fires only the newest group's handlers, and RemoveBack clears that group
 * and pops it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalleVik.Utility
{
    public static class BackManager 
    {
       
        public static List<BackEvents> Backs = new List<BackEvents>();

        public static BackEvents AddBack()
        {
            var back = new BackEvents();
            Backs.Add(back);
            return back;
        }

        public static void RemoveBack()
        {
            // Needs at least one entry, because Last throws on an empty list.
            var backevents = Backs.Last();
            backevents.Remove();
            Backs.Remove(backevents);
        }

        public static bool Execute(object sender, object args)
        {
            if (Backs.Count > 0)
            {
                var backevents = Backs.Last();
                backevents.Exectue(sender, args);
                // Reports the event as handled whenever a group exists, even if that group has no
                // subscribers.
                return true;
            }
            return false;
        }
    }
    public class BackEvents
    {
        public event EventHandler<object> Backs;
        public void Exectue(object sender, object args)
        {
            if (Backs != null)
            {
                Backs(sender,args);
            }
        }

        public void Remove()
        {
            Backs = null;
        }
    }
}
