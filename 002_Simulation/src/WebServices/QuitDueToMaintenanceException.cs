using System;

namespace WebServices
{
    internal sealed class QuitDueToMaintenanceException : Exception
    {
        public QuitDueToMaintenanceException(string message) : base(message)
        {
        }
    }
}
