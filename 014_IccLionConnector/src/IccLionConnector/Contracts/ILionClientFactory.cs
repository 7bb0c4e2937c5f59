/*
 * Supplies a paper-management service channel for a given printer address.
 */
using System;

namespace IccLionConnector.Contracts
{
    public interface ILionClientFactory
    {
        public ILionPaperManagement GetChannel(Uri uri);
    }
}
