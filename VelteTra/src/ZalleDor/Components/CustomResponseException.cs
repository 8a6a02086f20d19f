using System;

namespace ZalleDor.Components
{
    public class CustomResponseMessage
    {
        public string Caption { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// A server answer the services turn into an alert: ViewModelBase shows its Caption and Message.
    /// </summary>
    public class CustomResponseException : Exception
    {
        public CustomResponseException(CustomResponseMessage responseMessage)
            : base(responseMessage.Message)
        {
            Caption = responseMessage.Caption;
        }

        public string Caption { get; }
    }
}
