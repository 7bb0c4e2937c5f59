/*
 * Declares the firmware checks: driver lookup, conversion of a firmware string to a Version, and a
 * printer compatibility test.
 */
using IccSyncCommon.Models;
using System;

namespace DevicesManager.Contracts
{
    public interface IFrwCheckService
    {
        DriverCompatible GetDrvCompat(string driverName);
        Version ToVersion(string frw);
        bool IsCompatible(string driver, Uri printerUri);
    }
}
