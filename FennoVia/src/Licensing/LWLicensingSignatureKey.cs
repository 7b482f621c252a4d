/*
 * Holds a licensing signature key's ID, public key, role and expiry, built either from a schema
 * SignatureKeysKey record or from just an ID and a public key.
 */
using System;

namespace FennoVia.Licensing
{
    public class LWLicensingSignatureKey
    {
        public enum LicensingKeyRole
        {
            All = 0,
            Temporary = 1,
        }

        public LWLicensingSignatureKey(TxExtensionModulesBoImpl.TxLicensingModule.TxLicensingBOImplementations.Schema.SignatureKeysKey skey)
        {
            ID = skey.ID;
            PublicKey = skey.PublicKey;
            // Collapses the schema role to two values: an underlying value of 0 becomes All and
            // any other value, for example 2, becomes Temporary.
            Role = (LicensingKeyRole)((int)skey.Role == 0 ? 0 : 1);
            ValidUntil = skey.ValidUntil;
        }
        public LWLicensingSignatureKey(String id, String publicKey)
        {
            ID = id;
            PublicKey = publicKey;
            // Keys built from an ID and key alone get the unrestricted All role and a fixed expiry
            // instead of one read from a record.
            Role = LicensingKeyRole.All;
            ValidUntil = new DateTime(2099, 1, 1);
        }

        public String ID { get; set; }
        public String PublicKey { get; set; }
        public LicensingKeyRole Role;
        public DateTime ValidUntil;
    }
}
