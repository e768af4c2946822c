using System;

namespace Minenor.LibRegistration
{
    class InvalidLicenseFormatException : Exception
    {
        private const string m_licenseKeyMessage = "License key format is invalid.";

        /// <summary>
        /// Creates an invalid license format exception with the default message.
        /// </summary>
        public InvalidLicenseFormatException()
            : base(m_licenseKeyMessage)
        {
        }
    }
}
