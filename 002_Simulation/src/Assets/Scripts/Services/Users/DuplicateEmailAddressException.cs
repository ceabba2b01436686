/*
 * Carries no message of its own; catch blocks tell it apart by its type.
 */
using System;

namespace Assets.Scripts.Services.Users
{
    public class DuplicateEmailAddressException : Exception
    {
        public DuplicateEmailAddressException()
        {
        }
    }
}
