/*
 * Opens a WCF channel to a printer's paper-management SOAP endpoint at a given address. Basic HTTP
 * binding with maximum message size and reader quotas lets whole profiles arrive.
 */
using System;
using System.ServiceModel;
using System.Xml;
using IccLionConnector.Contracts;

namespace IccLionConnector.Services
{
    public class LionClientFactory : ILionClientFactory
    {
        public ILionPaperManagement GetChannel(Uri uri)
        {
            // Profiles are larger than the binding's default 64 KB message limit.
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue, ReaderQuotas = XmlDictionaryReaderQuotas.Max };
            return new ChannelFactory<ILionPaperManagement>(binding, new EndpointAddress(uri)).CreateChannel();
        }
    }
}
