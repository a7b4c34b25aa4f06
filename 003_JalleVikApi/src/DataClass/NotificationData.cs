/*
 * Holds one received notification as auto-properties: action type and number, target screen, ID,
 * URL, message and title, button labels, and the time it arrived. NotificationReceivedDateTime is
 * DateTime.MinValue until it is set.
 */
using System;

namespace JalleVik.Api.DataClass
{
    public class NotificationData : ModelBase
    {
        
        public string ActionType { get; set; }
        public int ActionNo { get; set; }
        public int TargetScreen { get; set; }
        public string Id { get; set; }
        public string URL { get; set; }
        public DateTime NotificationReceivedDateTime { get; set; }
        public string Message { get; set; }
        public string Title { get; set; }
        public string OkText { get; set; }
        public string CancelText { get; set; }
    }
}
