/*
 * Moves credential values between a server-side AES key and a client-side one, for single strings
 * or for known settings objects. The object entry points compare the runtime type against fully
 * qualified names and dispatch to a private per-type routine, which rewrites the password, secret
 * or key fields in place and returns the same instance. Most routines skip null or empty fields.
 * Unrecognised types and null pass through unchanged. The Azure validation path passes a stored
 * GatewayProxy through DecryptServerObject before using it.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using SELVETRO.Plugin.Common;
using Zalvofen.RenreTro.Gateway.Interfaces;
using System.ServiceModel;
using log4net;
using GatewayProxy = Zalvofen.RenreTro.BusinessService.EntityObjects.GatewayProxy;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    /// <summary>
    /// Two key domains are in use. RenreTroAES protects values at rest on the server, and
    /// RenreTroAESClient protects values exchanged with the client. The methods below move values
    /// between the two domains or in and out of one of them.
    /// </summary>
    public class RenreTroCryptoGraphyHandler
    {
        #region "Server Encryption"
        /// <summary>
        /// Decrypts the client ciphertext with RenreTroAESClient, then encrypts the plaintext with
        /// RenreTroAES. Null or empty input skips both steps and yields string.Empty, so an unset
        /// field stays empty rather than becoming ciphertext of nothing.
        /// </summary>
        public static string EncryptToServer(string clientDecryptValue)
        {
            RenreTroAES aes = new RenreTroAES();
            String encryptedValue = string.Empty;
            if(!string.IsNullOrEmpty(clientDecryptValue))
            {
                string valueToEncrypt = RenreTroAESClient.Decrypt(clientDecryptValue);
                encryptedValue = aes.EncryptToString(valueToEncrypt);
            }
            return encryptedValue;
        }
        #endregion

        #region "Server Object Encryption"

        /// <summary>
        /// Encrypts the secret fields of a GatewaySetting, SMTPSetting or HPOMSetting for storage.
        /// The three checks run in sequence on the same variable, but each routine returns the
        /// instance it received, so at most one of them matches.
        /// </summary>
        public static object EncryptServerObject(Object objEncrypt)
        {
            // Type.GetType with a bare type name searches only the calling assembly and mscorlib.
            // If the name does not resolve, it returns null, the equality below is false and the
            // object is left as passed. The comparison is exact, so a subclass of the named type
            // is not matched.
            Type source = Type.GetType("Zalvofen.RenreTro.BusinessService.EntityObjects.GatewaySetting");
            if (objEncrypt != null)
            {
                if (objEncrypt.GetType() == source)
                {
                    objEncrypt = EncryptGateWaySettingServer((GatewaySetting)objEncrypt);
                }
            }
            source = Type.GetType("Zalvofen.RenreTro.BusinessService.EntityObjects.SMTPSetting");
            if (objEncrypt != null)
            {
                if (objEncrypt.GetType() == source)
                {
                    objEncrypt = EncryptSMTPSettingServer((SMTPSetting)objEncrypt);
                }
            }
            source = Type.GetType("Zalvofen.RenreTro.BusinessService.EntityObjects.HPOMSetting");
            if (objEncrypt != null)
            {
                if (objEncrypt.GetType() == source)
                {
                    objEncrypt = EncryptHPOMSettingServer((HPOMSetting)objEncrypt);
                }
            }
            return objEncrypt;
        }

        /// <summary>
        /// Mirrors EncryptServerObject for reading stored values, with one extra case: a standalone
        /// GatewayProxy, whose password is decrypted. ValidateAzureSubscription relies on that case
        /// after loading the gateway setting.
        /// </summary>
        public static object DecryptServerObject(Object objDecrypt)
        {
            Type source = Type.GetType("Zalvofen.RenreTro.BusinessService.EntityObjects.GatewaySetting");
            if (objDecrypt != null)
            {
                if (objDecrypt.GetType() == source)
                {
                    objDecrypt = DecryptGateWaySettingServer((GatewaySetting)objDecrypt);
                }
            }
            source = Type.GetType("Zalvofen.RenreTro.BusinessService.EntityObjects.SMTPSetting");
            if (objDecrypt != null)
            {
                if (objDecrypt.GetType() == source)
                {
                    objDecrypt = DecryptSMTPSettingServer((SMTPSetting)objDecrypt);
                }
            }
            source = Type.GetType("Zalvofen.RenreTro.BusinessService.EntityObjects.HPOMSetting");
            if (objDecrypt != null)
            {
                if (objDecrypt.GetType() == source)
                {
                    objDecrypt = DecryptHPOMSettingServer((HPOMSetting)objDecrypt);
                }
            }
            source = Type.GetType("Zalvofen.RenreTro.BusinessService.EntityObjects.GatewayProxy");
            if (objDecrypt != null)
            {
                if (objDecrypt.GetType() == source)
                {
                    objDecrypt = DecryptGateWayProxyServer((GatewayProxy)objDecrypt);
                }
            }
            return objDecrypt;
        }


        /// <summary>
        /// Decrypts the proxy password, secretKey and uniqueKey in place with the server key. The
        /// proxy password is handled whenever a proxy object exists, whatever useProxy says.
        /// </summary>
        private static GatewaySetting DecryptGateWaySettingServer(GatewaySetting gatewaySetting)
        {
            RenreTroAES aes = new RenreTroAES();
            // Holding the lock keeps the three field rewrites together for any other code that
            // locks on the same instance.
            lock (gatewaySetting)
            {
                if (gatewaySetting.proxy != null && !string.IsNullOrEmpty(gatewaySetting.proxy.password))
                {
                    gatewaySetting.proxy.password = aes.DecryptString(gatewaySetting.proxy.password);
                }
                if (!String.IsNullOrEmpty(gatewaySetting.secretKey))
                {
                    gatewaySetting.secretKey = aes.DecryptString(gatewaySetting.secretKey);
                }
                if (!String.IsNullOrEmpty(gatewaySetting.uniqueKey))
                {
                    gatewaySetting.uniqueKey = aes.DecryptString(gatewaySetting.uniqueKey);
                }
            }
            return gatewaySetting;
        }

        /// <summary>
        /// Uses the same three fields and the same null and empty checks as
        /// DecryptGateWaySettingServer, so a setting encrypted here and decrypted there ends with
        /// its original text.
        /// </summary>
        private static GatewaySetting EncryptGateWaySettingServer(GatewaySetting gatewaySetting)
        {
            RenreTroAES aes = new RenreTroAES();
            if (gatewaySetting.proxy != null && !string.IsNullOrEmpty(gatewaySetting.proxy.password))
            {
                gatewaySetting.proxy.password = aes.EncryptToString(gatewaySetting.proxy.password);
            }
            if (!String.IsNullOrEmpty(gatewaySetting.secretKey))
            {
                gatewaySetting.secretKey = aes.EncryptToString(gatewaySetting.secretKey);
            }
            if (!String.IsNullOrEmpty(gatewaySetting.uniqueKey))
            {
                gatewaySetting.uniqueKey = aes.EncryptToString(gatewaySetting.uniqueKey);
            }
            return gatewaySetting;

        }

        /// <summary>
        /// Reached from DecryptServerObject for a bare proxy. A null proxy or an empty password is
        /// returned untouched.
        /// </summary>
        private static GatewayProxy DecryptGateWayProxyServer(GatewayProxy proxySetting)
        {
            RenreTroAES aes = new RenreTroAES();
            if (proxySetting != null && !string.IsNullOrEmpty(proxySetting.password))
            {
                proxySetting.password = aes.DecryptString(proxySetting.password);
            }
            return proxySetting;
        }

        private static SMTPSetting DecryptSMTPSettingServer(SMTPSetting smtpSetting)
        {
            RenreTroAES aes = new RenreTroAES();
            if (smtpSetting != null && !string.IsNullOrEmpty(smtpSetting.password))
            {
                smtpSetting.password = aes.DecryptString(smtpSetting.password);
            }
            return smtpSetting;
        }

        /// <summary>
        /// SMTP and HPOM settings carry a single secret, the password, so these server routines
        /// differ only in which RenreTroAES call they make.
        /// </summary>
        private static SMTPSetting EncryptSMTPSettingServer(SMTPSetting smtpSetting)
        {
            RenreTroAES aes = new RenreTroAES();
            if (smtpSetting != null && !string.IsNullOrEmpty(smtpSetting.password))
            {
                smtpSetting.password = aes.EncryptToString(smtpSetting.password);
            }
            return smtpSetting;
        }
        private static HPOMSetting DecryptHPOMSettingServer(HPOMSetting hpomSetting)
        {
            RenreTroAES aes = new RenreTroAES();
            if (hpomSetting != null && !string.IsNullOrEmpty(hpomSetting.password))
            {
                hpomSetting.password = aes.DecryptString(hpomSetting.password);
            }
            return hpomSetting;
        }

        private static HPOMSetting EncryptHPOMSettingServer(HPOMSetting hpomSetting)
        {
            RenreTroAES aes = new RenreTroAES();
            if (hpomSetting != null && !string.IsNullOrEmpty(hpomSetting.password))
            {
                hpomSetting.password = aes.EncryptToString(hpomSetting.password);
            }
            return hpomSetting;
        }
        #endregion

        #region "Client Encryption"
        /// <summary>
        /// Decrypts the server ciphertext with RenreTroAES, then encrypts the plaintext with
        /// RenreTroAESClient. For example, a stored value that decrypts to three spaces fails the
        /// trimmed check below and comes back as string.Empty, the same result as null or empty
        /// input.
        /// </summary>
        public static string EncryptToClient(string serverEncryptValue)
        {
            RenreTroAES aes = new RenreTroAES();
            String encryptedValue = string.Empty;

            if (!string.IsNullOrEmpty(serverEncryptValue))
            {
                string valueToEncrypt = aes.DecryptString(serverEncryptValue);
                // Trim applies only to this check; the untrimmed plaintext is what gets encrypted.
                if (!string.IsNullOrEmpty(valueToEncrypt.Trim()))
                {
                    encryptedValue = RenreTroAESClient.Encrypt(valueToEncrypt);
                }
            }
            return encryptedValue;
        }

        /// <summary>
        /// Decrypts from the client domain only and returns plaintext; no server-key step follows.
        /// Null or empty text yields string.Empty.
        /// </summary>
        public static string DecryptDbQuery(string cipherText)
        {
            var queryVal = string.Empty;

            if (!string.IsNullOrEmpty(cipherText))
            {
                queryVal = RenreTroAESClient.Decrypt(cipherText);
            }

            return queryVal;
        }

        /// <summary>
        /// Handles only GatewaySetting and HPOMSetting; an SMTPSetting or any other type is
        /// returned without change.
        /// </summary>
        public static object EncryptClientObject(Object objEncrypt)
        {
            Type source = Type.GetType("Zalvofen.RenreTro.BusinessService.EntityObjects.GatewaySetting");
            if (objEncrypt != null)
            {
                if (objEncrypt.GetType() == source)
                {
                    objEncrypt = EncryptGatewaySettingClient((GatewaySetting)objEncrypt);
                }
            }
            source = Type.GetType("Zalvofen.RenreTro.BusinessService.EntityObjects.HPOMSetting");
            if (objEncrypt != null)
            {
                if (objEncrypt.GetType() == source)
                {
                    objEncrypt = EncryptHPOMSettingClient((HPOMSetting)objEncrypt);
                }
            }
            return objEncrypt;
        }

        /// <summary>
        /// Covers GatewaySetting, SMTPSetting, HPOMSetting and AzureSubscription; any other object,
        /// or null, comes back as passed. The type lookup rules noted in EncryptServerObject apply
        /// to each check here.
        /// </summary>
        public static object DecryptClientObject(Object objDecrypt)
        {
            Type source = Type.GetType("Zalvofen.RenreTro.BusinessService.EntityObjects.GatewaySetting");
            if (objDecrypt != null)
            {
                if (objDecrypt.GetType() == source)
                {
                    objDecrypt = DecryptGatewaySettingClient((GatewaySetting)objDecrypt);
                }
            }
            source = Type.GetType("Zalvofen.RenreTro.BusinessService.EntityObjects.SMTPSetting");
            if (objDecrypt != null)
            {
                if (objDecrypt.GetType() == source)
                {
                    objDecrypt = DecryptSMTPSettingClient((SMTPSetting)objDecrypt);
                }
            }
            source = Type.GetType("Zalvofen.RenreTro.BusinessService.EntityObjects.HPOMSetting");
            if (objDecrypt != null)
            {
                if (objDecrypt.GetType() == source)
                {
                    objDecrypt = DecryptHPOMSettingClient((HPOMSetting)objDecrypt);
                }
            }
            source = Type.GetType("Zalvofen.RenreTro.BusinessService.EntityObjects.AzureSubscription");
            if (objDecrypt != null)
            {
                if (objDecrypt.GetType() == source)
                {
                    objDecrypt = DecryptAzureSubscriptionClient((AzureSubscription)objDecrypt);
                }
            }
            return objDecrypt;
        }

        /// <summary>
        /// Unlike the server routine, the proxy password is gated on useProxy, and proxy is
        /// dereferenced without a null check. A setting with useProxy true must therefore carry a
        /// proxy object. With useProxy false, a proxy password is left in its received form.
        /// </summary>
        private static GatewaySetting DecryptGatewaySettingClient(GatewaySetting gatewaySetting)
        {
            if (gatewaySetting.useProxy && !string.IsNullOrEmpty(gatewaySetting.proxy.password))
            {
                gatewaySetting.proxy.password = RenreTroAESClient.Decrypt(gatewaySetting.proxy.password);
            }
            if (!String.IsNullOrEmpty(gatewaySetting.secretKey))
            {
                gatewaySetting.secretKey = RenreTroAESClient.Decrypt(gatewaySetting.secretKey);
            }
            if (!String.IsNullOrEmpty(gatewaySetting.uniqueKey))
            {
                gatewaySetting.uniqueKey = RenreTroAESClient.Decrypt(gatewaySetting.uniqueKey);
            }
            return gatewaySetting;

        }

        /// <summary>
        /// Uses the same fields and the same useProxy rule as DecryptGatewaySettingClient, in the
        /// encrypt direction.
        /// </summary>
        private static GatewaySetting EncryptGatewaySettingClient(GatewaySetting gatewaySetting)
        {
            if (gatewaySetting.useProxy && !string.IsNullOrEmpty(gatewaySetting.proxy.password))
            {
                gatewaySetting.proxy.password = RenreTroAESClient.Encrypt(gatewaySetting.proxy.password);
            }
            if (!String.IsNullOrEmpty(gatewaySetting.secretKey))
            {
                gatewaySetting.secretKey = RenreTroAESClient.Encrypt(gatewaySetting.secretKey);
            }
            if (!String.IsNullOrEmpty(gatewaySetting.uniqueKey))
            {
                gatewaySetting.uniqueKey = RenreTroAESClient.Encrypt(gatewaySetting.uniqueKey);
            }
            return gatewaySetting;
        }

        private static HPOMSetting DecryptHPOMSettingClient(HPOMSetting hpomSetting)
        {
            if (hpomSetting != null && !string.IsNullOrEmpty(hpomSetting.password))
            {
                hpomSetting.password = RenreTroAESClient.Decrypt(hpomSetting.password);
            }
            return hpomSetting;
        }

        private static HPOMSetting EncryptHPOMSettingClient(HPOMSetting hpomSetting)
        {
            if (hpomSetting != null && !string.IsNullOrEmpty(hpomSetting.password))
            {
                hpomSetting.password = RenreTroAESClient.Encrypt(hpomSetting.password);
            }
            return hpomSetting;
        }

        private static SMTPSetting DecryptSMTPSettingClient(SMTPSetting smtpSetting)
        {
            if (smtpSetting != null && !string.IsNullOrEmpty(smtpSetting.password))
            {
                smtpSetting.password = RenreTroAESClient.Decrypt(smtpSetting.password);
            }
            return smtpSetting;
        }

        /// <summary>
        /// Decrypts the four Azure credentials in place. Only a null subscription is skipped; there
        /// is no per-field empty check, so every field, including a null or empty one, is handed to
        /// RenreTroAESClient.Decrypt.
        /// </summary>
        private static AzureSubscription DecryptAzureSubscriptionClient(AzureSubscription azureSubscription)
        {
            if (azureSubscription != null)
            {
                azureSubscription.ClientId = RenreTroAESClient.Decrypt(azureSubscription.ClientId);
                azureSubscription.SecertKey = RenreTroAESClient.Decrypt(azureSubscription.SecertKey);
                azureSubscription.SubscriptionId = RenreTroAESClient.Decrypt(azureSubscription.SubscriptionId);
                azureSubscription.TentantId = RenreTroAESClient.Decrypt(azureSubscription.TentantId);
            }
            return azureSubscription;
        }

        #endregion

    }

}
