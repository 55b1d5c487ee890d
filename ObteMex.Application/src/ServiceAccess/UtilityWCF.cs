using System;
using System.ServiceModel;
using System.Windows;
using System.Security.Cryptography;
using System.Text;

using ObteMex.Configuration;

using ProxyTS = ObteMex.Application.TelmelixServices;
using ProxyEW = ObteMex.Application.EplanWebService.CheckLastUpdate;
using ObteMex.Framework;
namespace ObteMex.Application.ServiceAccess
{
    public static class UtilityWCF
    {
        /// <summary>
        /// This is resolved once when the type is initialised. LocalConfig is still read on every
        /// authenticator build, so changed settings are seen.
        /// </summary>
        private static readonly IConfigManager _config = ServiceProvider.GetService<IConfigManager>();

        #region EplanWebService
        /// <summary>
        /// Gets the Eplan channel.
        /// </summary>
        /// <param name="endpointUrl">The service endpoint URL.</param>
        /// <param name="timeout">The timeout.</param>
        public static ProxyEW.IEplanWebService GetEplanChannel( string endpointUrl, int timeout = 0 )
        {
            // Service configuration.
            var httpBind = new BasicHttpBinding();
            httpBind.Name = "WebWorkerEplnaServices";
            // Transport security requires an https endpoint. WCF rejects an http address for this
            // binding.
            httpBind.Security.Mode = BasicHttpSecurityMode.Transport;
            // This is one below int.MaxValue and lifts the default 65536-byte limit, so large
            // replies are accepted.
            httpBind.MaxReceivedMessageSize = 2147483646;

            // A timeout is applied only when it exceeds 60 seconds. Values of 0 through 60 keep
            // the binding defaults. For example, 120 gives 2-minute close, send and receive
            // timeouts.
            if ( timeout > 60 )
            {
                httpBind.CloseTimeout = new TimeSpan( 0, 0, 0, timeout );
                httpBind.SendTimeout = new TimeSpan( 0, 0, 0, timeout );
                httpBind.ReceiveTimeout = new TimeSpan( 0, 0, 0, timeout );
            }

            // Creation of the EndpointAddress using the url information.
            var endpointAddr = new EndpointAddress( endpointUrl );
            // Each call builds a new factory and channel, and nothing is shared between calls.
            var webChannelFactory = new ChannelFactory<ProxyEW.IEplanWebService>( httpBind, endpointAddr );

            return webChannelFactory.CreateChannel();
        }

        /// <summary>
        /// Gets the Eplan channel.
        /// </summary>
        /// <param name="endpointUrl">The service endpoint URL.</param>
        /// <param name="aut">The service authenticator.</param>
        /// <param name="timeout">The timeout.</param>
        public static ProxyEW.IEplanWebService GetEplanChannel( string endpointUrl, out ProxyEW.AuthenticationInfo aut, int timeout = 0 )
        {
            // Add ServiceAuthentication.
            aut = GetServiceAuthenticationInfo();

            return GetEplanChannel( endpointUrl, timeout );
        }

        /// <summary>
        /// Gets the service authenticator.
        /// </summary>
        private static ProxyEW.AuthenticationInfo GetServiceAuthenticationInfo()
        {
            return new ProxyEW.AuthenticationInfo()
            {
                CustomerNumber = _config.LocalConfig.CustomerNumber,
                UserId = _config.LocalConfig.User,
                Password = DecodePassword( _config.LocalConfig.Password )
            };
        }
        #endregion

        #region WebServices
        /// <summary>
        /// Gets the TU channel.
        /// </summary>
        /// <param name="endpointUrl">The service endpoint URL.</param>
        /// <param name="timeout">The timeout.</param>
        public static ProxyTS.IGetStockAndPriceService GetTUChannel( string endpointUrl, int timeout = 0 )
        {
            // Service configuration.
            var httpBind = new BasicHttpBinding();
            httpBind.Name = "WebWorkerStockAndPrice";
            httpBind.Security.Mode = BasicHttpSecurityMode.Transport;

            // A timeout above 60 seconds sets the close, send and receive timeouts. The received
            // message size stays at the default 65536 bytes, which limits multi-item replies.
            if ( timeout > 60 )
            {
                httpBind.CloseTimeout = new TimeSpan( 0, 0, 0, timeout );
                httpBind.SendTimeout = new TimeSpan( 0, 0, 0, timeout );
                httpBind.ReceiveTimeout = new TimeSpan( 0, 0, 0, timeout );
            }

            // Creation of the EndpointAddress using the url information.
            var endpointAddr = new EndpointAddress( endpointUrl );
            var webChannelFactory = new ChannelFactory<ProxyTS.IGetStockAndPriceService>( httpBind, endpointAddr );

            return webChannelFactory.CreateChannel();
        }

        /// <summary>
        /// Gets the TU channel.
        /// </summary>
        /// <param name="endpointUrl">The service endpoint URL.</param>
        /// <param name="aut">The service authenticator.</param>
        /// <param name="timeout">The timeout.</param>
        public static ProxyTS.IGetStockAndPriceService GetTUChannel( string endpointUrl, out ProxyTS.ServiceAuthenticator aut, int timeout = 0 )
        {
            // Add ServiceAuthentication.
            aut = GetServiceAuthenticator();

            return GetTUChannel( endpointUrl, timeout );
        }

        /// <summary>
        /// Gets the service authenticator.
        /// </summary>
        public static ProxyTS.ServiceAuthenticator GetServiceAuthenticator()
        {
            // The field mapping is crossed relative to the Eplan info: Account takes User and
            // LoginID takes CustomerNumber.
            return new ProxyTS.ServiceAuthenticator()
            {
                Account = _config.LocalConfig.User,
                LoginID = _config.LocalConfig.CustomerNumber,
                Password = DecodePassword( _config.LocalConfig.Password )
            };
        }
        #endregion

        /// <summary>
        /// Decodes the specified Base64 string.
        /// </summary>
        /// <param name="str">The password as a string.</param>
        private static string DecodePassword( string str)
        {
            // The stored password must be Base64 of UTF-8 text; for example, "YWJj" becomes "abc".
            // Invalid Base64 throws FormatException, and a null value throws
            // ArgumentNullException.
            byte[] b = Convert.FromBase64String( str );
            string pass = Encoding.UTF8.GetString( b );

            return pass;
        }
    }
}
