using System;

namespace NationalInstruments.TDM.Processing.Utils.Exceptions
{
    /// <summary>
    /// An error of a processing component, with a message that can be shown to the customer.
    /// </summary>
    public class ProcessingException : Exception
    {
        private readonly string _customerFriendlyMessage;

        /// <summary>
        /// Message reads "component: details", so ("Export", …, "disk full") gives "Export: disk
        /// full"; the customer message stays out of it.
        /// </summary>
        public ProcessingException(string component, string customerFriendlyMessage, string details)
            : base(string.Format("{0}: {1}", component, details))
        {
            _customerFriendlyMessage = customerFriendlyMessage;
        }

        public string GetCustomerFriendlyDisplayMessage()
        {
            return _customerFriendlyMessage;
        }
    }
}
