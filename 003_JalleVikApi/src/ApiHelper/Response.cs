/*
 * Carries a call's outcome. In PostRequestHelper, Status true marks a 2xx reply with Message
 * holding the body; otherwise Message holds an error text.
 */
namespace JalleVik.Api.ApiHelper
{
    public class Response
    {
        private bool status;
        public bool Status
        {
            get { return status; }
            set { status = value; }
        }
        private string message;
        public string Message
        {
            get { return message; }
            set { message = value; }
        }
    }
}
