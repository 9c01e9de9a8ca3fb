/*
 * Carries a license network session status to event handlers; it is set once in the constructor.
 */
using System;

namespace BELNETEC.BrDR.Domain.Manager.Helpers.Licensing
{
    public class LicenseStatusEventArgs : System.EventArgs
    {
        public LicenseStatusEventArgs(LicenseNetworkSessionStatus status)
        {
            Status = status;
        }

        public LicenseNetworkSessionStatus Status { get; protected set; }
    }
}
