/*
 * Loads license sets, their allocation rows and terminal rows into in-memory caches. It checks
 * each set's RSA signature, signing-key policy and allocation counts, and hands out module tokens
 * from the sets that also pass hardware and date checks. InitializeLicensing must run before the
 * Collect and GetModuleLicenseCounts methods, because those read the caches it fills. A failed
 * integrity check is stored on the set in _ErrorMessage rather than thrown, and CheckValidity
 * later rejects any set carrying one. The TryAutoAdd methods insert allocation rows through BL and
 * reload the caches before and after the insert.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using SAPbobsCOM;
using TxExtensionModulesBoImpl.TxLicensingModule.TxLicensingBOImplementations.Schema;

namespace FennoVia.BusinessObjects
{
    /// <summary>
    /// CONTENT: Business object - class that implements business logic for LicenseSet
    /// </summary>
    public class BOLicenseSet
    {
        #region constants
        public const int LIMITED_BY_EMPLOYEE = -999;
        public const int NOTLIMITED         = -1;
        public const int UNLIMITED          = -888;


        /// <summary>
        /// A set with a "*" in any hardware field is rejected by CheckHardwareKey if it expires
        /// later than now plus this many days.
        /// </summary>
        const int    MAXIMAL_JOKER_EXPIRATION_DAYS = 40;

        /// <summary>
        /// A license hardware key starting with this prefix must equal the running installation's
        /// hardware key exactly.
        /// </summary>
        const string WEBAPP_HWPREFIX               = "WX00";
        /// <summary>
        /// HardwareAndOtherKeys must begin with this prefix; the rest is split on commas into
        /// hardware key, system ID and installation ID.
        /// </summary>
        const string HWFIELDCOMPOSITEPREFIX        = "ISH,";


        const string LICFILE_START             = "---Bx License---";
        const string LICFILE_END               = "---Bx License End---";
        const string LICFILE_SIGNATURESTART    = "-Signature-";
        /// <summary>
        /// Dates enter the signed text in this format, so changing it alters every signed string
        /// and makes existing signatures fail.
        /// </summary>
        const string LICFILE_DATEFORMAT        = "yyyy-MM-dd";

        const string LICFILETAG_LICENSESETNAME         = "LicenseSetName";
        const string LICFILETAG_DESCRIPTION            = "Description";
        const string LICFILETAG_EXPIRATIONDATE         = "ExpirationDate";
        const string LICFILETAG_STARTDATE              = "StartDate";
        const string LICFILETAG_HARDWAREANDOTHERKEYS   = "HardwareAndOtherKeys";
        const string LICFILETAG_VERSION                = "Version";
        const string LICFILETAG_LICENSEFORMATVERSION   = "LicenseVersion";
        const string LICFILETAG_NUMBEROFUSERS          = "NumberOfUsers";
        const string LICFILETAG_NUMBEROFEMPLOYEES      = "NumberOfEmployees";
        const string LICFILETAG_NUMBEROFTERMINALS      = "NumberOfTerminals";
        const string LICFILETAG_MODULETOKENLIST        = "ModuleTokenList";
        const string LICFILETAG_SIGNATUREKEYID         = "SignatureKeyID";
        const string LICFILETAG_LICENSEVERSION         = "LicenseVersion";

        /// <summary>
        /// LicenseVersion value written into the signed text when the extended-format condition in
        /// CreateTextualRepresentation is not met.
        /// </summary>
        const string LICENSE_VERSION_1_0 = "v1.0";
        /// <summary>
        /// Largest allowed span between start and expiration for sets signed by a Temporary-role
        /// key. A span of 41 days passes; a span of 42 fails.
        /// </summary>
        const int TEMPLICENSE_MAXDAYS = 41;

        
        /// <summary>
        /// Every license set read by InitializeLicensing, each also carrying its computed
        /// allocation counts, parsed hardware info and any integrity error.
        /// </summary>
        private List<DataObjects.DTOLicenseSet>     LicenseSetCache     { get; set; }
        /// <summary>
        /// Allocation rows linking a license set code to a user name, terminal code or employee ID;
        /// used both for counting and for token lookup.
        /// </summary>
        private List<DataObjects.DTOUserLicense>    UserLicenseCache    { get; set; }
        /// <summary>
        /// Terminal rows that map a client IP address to a terminal code.
        /// </summary>
        private List<DataObjects.DTOTerminalLicense> TerminalLicenseCache{ get; set; }
        /// <summary>
        /// Public keys by ID from the embedded resource; null until the first InitializeLicensing,
        /// which is what IsInitializeNeeded reports.
        /// </summary>
        private Dictionary<string, LWLicensingSignatureKey>  SignatureKeys       { get; set; }
        /// <summary>
        /// Identity of the running installation, built from the first CompanyInfo row; it stays
        /// null if no row has ever been returned.
        /// </summary>
        private LWHardwareLicenseInfo                        HardwareInfo        { get; set; }


        #endregion

        #region common methods

        /// <summary>
        /// OnCreated
        /// </summary>
        /// <remarks>
        /// Called at the end of created method in constructor
        /// </remarks>
        private void OnCreated()
        {
        }

        #endregion

        #region licensing methods

        /// <summary>
        /// IsInitializeNeeded
        /// </summary>        
        public bool IsInitializeNeeded
        {
            get
            {
                // Only the key dictionary is tested, so this does not show whether the caches are
                // current.
                return SignatureKeys == null;
            }
        }

        /// <summary>
        /// InitializeLicensing
        /// </summary>
        public void InitializeLicensing(LWTransaction tr)
        {
            // Keys load once per instance; the caches below are re-queried on every call.
            if (SignatureKeys == null)
                LoadEmbeddedSignatureKeys();

            // When this query returns no rows, HardwareInfo keeps its earlier value, which is null
            // on the first call. A non-wildcard set then throws inside CheckHardwareKey, and the
            // Collect methods swallow that exception, so the set yields no tokens.
            var infos = this.BL.CompanyInfo.QueryAll(tr);
            if (infos.Count > 0)
            {
                // IsHostedEnvironment makes CheckHardwareKey skip the system ID comparison.
                // HardwareKey is left null, so a set whose key carries the web prefix cannot
                // match.
                HardwareInfo = new LWHardwareLicenseInfo()
                {
                    InstallationID = infos[0].InstallationNumber,
                    IsHostedEnvironment = true,
                };
            }

            // All three caches are reloaded together so the allocation counts computed below
            // reflect the same rows.
            LicenseSetCache = this.BL.LicenseSet.QueryAll(tr);
            UserLicenseCache = this.BL.UserLicense.QueryAll(tr);
            TerminalLicenseCache = this.BL.TerminalLicense.QueryAll(tr);

            // Each set is checked on its own, so one bad set does not stop the others from
            // loading.
            foreach (var ls in LicenseSetCache)
            {
                try
                {
                    // Allocation counts are assigned before anything in CheckIntegrity can throw,
                    // so even a failing set has counts for the TryAutoAdd capacity checks.
                    CheckIntegrity(ls, UserLicenseCache, SignatureKeys);
                } 
                catch(Exception e)
                {
                    ls._ErrorMessage = e.Message;
                }
            }

        }

        /// <summary>
        /// The dictionary is assigned before the load is attempted. After a failure it stays empty
        /// but non-null, so later InitializeLicensing calls do not retry the load.
        /// </summary>
        private void LoadEmbeddedSignatureKeys()
        {
            SignatureKeys = new Dictionary<string, LWLicensingSignatureKey>();
            try
            {
                var thisExe        = System.Reflection.Assembly.GetExecutingAssembly();
                var keysXml        = LoadResourceFile(thisExe, "FennoVia.Licensing.SignatureKeys.xml");
                var schemaKeys = TxExtensionModulesBoImpl.TxLicensingModule.TxLicensingBOImplementations.Schema.SignatureKeys.Deserialize(keysXml);
                foreach (SignatureKeysKey skey in schemaKeys.Items)
                {
                    // When two keys share an ID, the first one in the XML wins.
                    if (!SignatureKeys.ContainsKey(skey.ID))
                        SignatureKeys.Add(skey.ID, new LWLicensingSignatureKey(skey));
                }
            }
            catch (Exception e)
            {
                // Any failure, including a missing resource or malformed XML, reaches the caller
                // as this single exception.
                throw new Exception("Cannot load licensing system extra data, error #10522, " + e.Message + " " + e.ToString());
            }
        }

        /// <summary>
        /// Parses the composite field into _HardwareInfo. For example, "ISH,HW1,SYS1,INST1" gives
        /// HardwareKey "HW1", SystemID "SYS1" and InstallationID "INST1". Parts after the third are
        /// ignored, and fewer than three parts throw.
        /// </summary>
        private void SplitHardwareAndOtherKeysToHardwareInfo(DataObjects.DTOLicenseSet licenseSet)
        {
            if (String.IsNullOrEmpty(licenseSet.HardwareAndOtherKeys) || !licenseSet.HardwareAndOtherKeys.StartsWith(BOLicenseSet.HWFIELDCOMPOSITEPREFIX))
                throw new Exception("License field: hardware and other keys is invalid");

            var decomped = licenseSet.HardwareAndOtherKeys.Substring(BOLicenseSet.HWFIELDCOMPOSITEPREFIX.Length);
            var parts    = decomped.Split(',');
            if (parts.Length < 3)
                throw new Exception("License field: hardware and other keys is invalid (,)");

            licenseSet._HardwareInfo = new LWHardwareLicenseInfo()
            {
                HardwareKey  = parts[0],
                SystemID     = parts[1],
                InstallationID = parts[2],
            };
        }

        /// <summary>
        /// Computes the set's allocation counts, parses its hardware field, verifies its signature
        /// and policy, then compares its limits with the counts. Any problem is reported by
        /// throwing, and the caller stores the message.
        /// </summary>
        private void CheckIntegrity(DataObjects.DTOLicenseSet licenseSet, List<DataObjects.DTOUserLicense> userLicenseCache, Dictionary<string, LWLicensingSignatureKey> signatureKeys)
        {
            // A row counts toward a kind only if that kind's field is filled. A row with both a
            // user name and a terminal code counts in both totals, and an employee ID of null or 0
            // is not counted.
            licenseSet._AllocatedUsersCount     = userLicenseCache.Where(ul => ul.LicenseSetName == licenseSet.Code && !String.IsNullOrEmpty(ul.UserName)).Count();
            licenseSet._AllocatedTerminalsCount = userLicenseCache.Where(ul => ul.LicenseSetName == licenseSet.Code && !String.IsNullOrEmpty(ul.TerminalCode)).Count();
            licenseSet._AllocatedEmployeesCount = userLicenseCache.Where(ul => ul.LicenseSetName == licenseSet.Code && ul.EmployeeID != null && ul.EmployeeID != 0).Count();

            // The hardware field is parsed before the signature check, so a malformed field fails
            // without any crypto work.
            SplitHardwareAndOtherKeysToHardwareInfo(licenseSet);
            CheckLicenseSetSignature(licenseSet, signatureKeys);

            if (licenseSet.NumberOfUsers < licenseSet._AllocatedUsersCount)
                throw new Exception("Allocated users count in greater than supported one");

            // These limits are nullable (GetModuleLicenseCounts applies ?? 0 to them), and a
            // lifted comparison with null is false. A missing limit therefore never throws here.
            if (licenseSet.NumberOfTerminals < licenseSet._AllocatedTerminalsCount)
                throw new Exception("Allocated terminals count in greater than supported one");

            if(licenseSet.NumberOfEmployees < licenseSet._AllocatedEmployeesCount)
                throw new Exception("Allocated employees count in greater than supported one");
        }


        /// <summary>
        /// Throws if the set names a key ID that is not loaded. Otherwise the signature is checked
        /// first and the key's policy second.
        /// </summary>
        private void CheckLicenseSetSignature(DataObjects.DTOLicenseSet licenseSet, Dictionary<string, LWLicensingSignatureKey> signatureKeys)
        {
            if(signatureKeys.ContainsKey(licenseSet.SignatureKeyID))
            {
                if(!VerifySignature(CreateTextualRepresentation(licenseSet), licenseSet.Signature, signatureKeys[licenseSet.SignatureKeyID]))
                {
                    throw new Exception("Invalid license signature");
                }

                if(!VerifySignaturePolicy(licenseSet, signatureKeys[licenseSet.SignatureKeyID]))
                {
                    throw new Exception("Invalid signature policy");
                }
            } 
            else 
            {
                throw new Exception("Don't have the key to check this linecse set.");
            }
        }


        /// <summary>
        /// Only Temporary-role keys restrict a set; All-role keys accept any span. A missing start
        /// or expiration date makes .Value throw, and the caller records that as the set's error.
        /// </summary>
        private bool VerifySignaturePolicy(DataObjects.DTOLicenseSet licenseSet, LWLicensingSignatureKey signatureKey)
        {
            if (signatureKey.Role == LicensingKeyRole.Temporary)
            {
                if ((licenseSet.ExpirationDate.Value - licenseSet.StartDate.Value).TotalDays > TEMPLICENSE_MAXDAYS)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the exact newline-terminated text whose bytes were signed, so field names,
        /// order and date format must not change. It also rewrites LicenseFormatVersion to 100100
        /// when the set has employee or terminal limits or a stored value above 100000.
        /// </summary>
        private string CreateTextualRepresentation(DataObjects.DTOLicenseSet licenseSet)
        {
            var licenseVersion = LICENSE_VERSION_1_0;
            // For example, NumberOfTerminals = 5 with a stored format of 0 gives
            // LicenseVersion=100100 and adds the two extra lines. With no such limits and a format
            // of 0, the text uses "v1.0" and omits them.
            if (licenseSet.NumberOfEmployees > 0 || licenseSet.NumberOfTerminals > 0 || licenseSet.LicenseFormatVersion > 100000)
            {
                licenseSet.LicenseFormatVersion = 100100;
                licenseVersion = licenseSet.LicenseFormatVersion.ToString();
            }

            var licenseString = "";

            // A null field concatenates as an empty string, so for example a null Description
            // produces the line "Description=".
            licenseString = licenseString + "LicenseSetName=" + licenseSet.Code + "\n";
            licenseString = licenseString + "Description=" + licenseSet.Description + "\n";
            licenseString = licenseString + "ExpirationDate=" + licenseSet.ExpirationDate.Value.ToString(LICFILE_DATEFORMAT) + "\n";
            licenseString = licenseString + "HardwareAndOtherKeys=" + licenseSet.HardwareAndOtherKeys + "\n";
            licenseString = licenseString + "ModuleTokenList=" + licenseSet.ModuleTokenList + "\n";
            licenseString = licenseString + "NumberOfUsers=" + licenseSet.NumberOfUsers + "\n";

            // This holds exactly when the branch above ran, because that branch sets 100100 and
            // otherwise the value is at most 100000.
            if (licenseSet.LicenseFormatVersion >= 100100)
            {
                licenseString = licenseString + "NumberOfEmployees=" + licenseSet.NumberOfEmployees + "\n";
                licenseString = licenseString + "NumberOfTerminals=" + licenseSet.NumberOfTerminals + "\n";
            }

            licenseString = licenseString + "StartDate=" + licenseSet.StartDate.Value.ToString(LICFILE_DATEFORMAT) + "\n";
            licenseString = licenseString + "Version=" + licenseSet.Version + "\n";
            licenseString = licenseString + "LicenseVersion=" + licenseVersion + "\n";
            licenseString = licenseString + "SignatureKeyID=" + licenseSet.SignatureKeyID + "\n";

            return licenseString;

        }

        /// <summary>
        /// Checks an RSA signature over the text using the key's XML public key, a Base64-decoded
        /// signature and a SHA-1 hash. A mismatch returns false; malformed key XML or Base64
        /// throws, and the exception is rewrapped with the same message.
        /// </summary>
        private bool VerifySignature(string dataToCheckSign, string signature, LWLicensingSignatureKey signatureKey)
        {
            try
            {
                var publicKeyXml = signatureKey.PublicKey;

                RSACryptoServiceProvider provider = new RSACryptoServiceProvider();
                provider.FromXmlString(publicKeyXml);

                byte[] byteSignature = Convert.FromBase64String(signature);

                // Non-ASCII characters encode as '?', so a description with such characters
                // verifies only if it was signed the same way.
                byte[] data = System.Text.Encoding.ASCII.GetBytes(dataToCheckSign);

                return provider.VerifyData(data, new SHA1CryptoServiceProvider(), byteSignature);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
        }




        /// <summary>
        /// Hardware identity, either of the running installation or as parsed from a license set's
        /// composite field.
        /// </summary>
        public class LWHardwareLicenseInfo
        {
            public string InstallationID { get; set; }
            public string SystemID { get; set; }
            public string HardwareKey { get; set; }
            public bool IsHostedEnvironment { get; set; }
        }

        /// <summary>
        /// A public verification key with its ID, role and validity limit, built from an entry in
        /// the embedded XML.
        /// </summary>
        public class LWLicensingSignatureKey
        {
            public string ID { get; set; }

            public string PublicKey { get; set; }

            public LicensingKeyRole Role = LicensingKeyRole.All;
            public DateTime ValidUntil  = new DateTime(2099, 1, 1);

            public LWLicensingSignatureKey(SignatureKeysKey skey)
            {
                this.ID        = skey.ID;
                this.PublicKey = skey.PublicKey;
                // Any XML role other than All maps to Temporary.
                Role        = skey.Role == SignatureKeysKeyRole.All ? LicensingKeyRole.All : LicensingKeyRole.Temporary;
                ValidUntil  = skey.ValidUntil;
            }

            public LWLicensingSignatureKey(string id, string publicKey)
            {
                this.ID        = id;
                this.PublicKey = publicKey;
                Role        = LicensingKeyRole.All;
                ValidUntil  = new DateTime(2099, 1, 1);
            }
        }

        public enum LicensingKeyRole
        {
            All = 0,
            Temporary = 1,
        }

        #endregion



        #region resource load

        /// <summary>
        /// Reads a named embedded resource as text. A missing resource makes the StreamReader
        /// constructor throw, and that exception is replaced by one carrying only the resource
        /// name.
        /// </summary>
        string LoadResourceFile(Assembly thisDLL, string resName)
        {
            try
            {
                StreamReader reader = new StreamReader(thisDLL.GetManifestResourceStream(resName));
                try
                {
                    return reader.ReadToEnd();
                }
                finally
                {
                    reader.Close();
                }
            }
            catch (Exception)
            {
                throw new Exception("Can not load resource: " + resName);
            }
        }

        #endregion


        /// <summary>
        /// Collects the terminal codes registered for this IP address, since several rows may share
        /// it. It then finds the allocation rows on those terminals, looks up their sets and merges
        /// the tokens of each valid set. The result is deduplicated in order of first appearance.
        /// </summary>
        public List<string> CollectModuleTagsByTerminalAddress(string terminalClientAddress)
        {
            var tokens = new List<string>();

            List<string> terminalCodes = new List<string>();

            foreach(var t in TerminalLicenseCache)
            {
                if(t.IPAddress == terminalClientAddress)
                    terminalCodes.Add(t.Code);
            }

            if (terminalCodes.Count > 0)
            {
                // Only rows with a terminal code match, because user-only rows have no terminal
                // code to compare.
                var currentlyLicensed = UserLicenseCache.Where(lic => terminalCodes.Contains(lic.TerminalCode));
                if (currentlyLicensed != null && currentlyLicensed.Count() > 0)
                {
                    foreach (var lic in currentlyLicensed)
                    {
                        var licenseCode = lic.LicenseSetName;
                        var licenseSet  = LicenseSetCache.Where(l => l.Code == licenseCode).FirstOrDefault();
                        if(licenseSet != null)
                        {
                            try 
                            {
                                // An exception during validation, such as a null HardwareInfo or a
                                // missing date, is swallowed, so that set simply adds no tokens.
                                if (CheckValidity(licenseSet, HardwareInfo))
                                    MergeTokensFromLicenseIntoList(licenseSet, tokens);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }

            return tokens;
        }

        /// <summary>
        /// Returns the union of tokens from every valid set, whether or not it has any allocation
        /// rows.
        /// </summary>
        public List<string> CollectModuleTagsForServer()
        {
            var tokens = new List<string>();

            foreach (var licenseSet in LicenseSetCache)
            {
                try 
                {
                    if (CheckValidity(licenseSet, HardwareInfo))
                        MergeTokensFromLicenseIntoList(licenseSet, tokens);
                }
                catch
                {
                }
            }

            return tokens;
        }

        /// <summary>
        /// Same flow as the terminal lookup, but allocation rows are matched directly on
        /// EmployeeID.
        /// </summary>
        public List<string> CollectModuleTagsForEmployee(int employeeID)
        {
            var currentlyLicensed = UserLicenseCache.Where(lic => lic.EmployeeID == employeeID);

            var tokens = new List<string>();

            if (currentlyLicensed != null && currentlyLicensed.Count() > 0)
            {
                foreach (var lic in currentlyLicensed)
                {
                    var licenseCode = lic.LicenseSetName;
                    var licenseSet  = LicenseSetCache.Where(l => l.Code == licenseCode).FirstOrDefault();
                    if (licenseSet != null)
                    {
                        try
                        {
                            if(CheckValidity(licenseSet, HardwareInfo))
                                MergeTokensFromLicenseIntoList(licenseSet, tokens);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            return tokens;
        }


        /// <summary>
        /// Appends each token not already present, so repeated sets or repeated tokens appear once,
        /// in their first order.
        /// </summary>
        void MergeTokensFromLicenseIntoList(DataObjects.DTOLicenseSet licenseSet, List<string> moduleTagList)
        {
            var licenseTokenList = GetModuleTokensFromLicense(licenseSet);
            foreach (var token in licenseTokenList)
                if (!moduleTagList.Contains(token))
                    moduleTagList.Add(token);
        }

        /// <summary>
        /// Splits on commas and trims each token. For example, "A, B ,C" gives "A", "B" and "C". An
        /// empty list string gives one empty token.
        /// </summary>
        List<string> GetModuleTokensFromLicense(DataObjects.DTOLicenseSet licenseSet)
        {
            var moduleTokenList = new List<string>();

            if (licenseSet.ModuleTokenList != null)
            {
                var moduleTokenStrings = licenseSet.ModuleTokenList.Split(',');
                foreach (string token in moduleTokenStrings)
                {
                    moduleTokenList.Add(token.Trim());
                }
            }

            return moduleTokenList;
        }


        /// <summary>
        /// Checks run in this order: a stored integrity error, then hardware match, then date
        /// range. Only the last two can throw.
        /// </summary>
        bool CheckValidity(DataObjects.DTOLicenseSet licenseSet, LWHardwareLicenseInfo hwinfo)
        {
            if (!String.IsNullOrEmpty(licenseSet._ErrorMessage))
                return false;

            if (!CheckHardwareKey(licenseSet, hwinfo))
                return false;

            if (!CheckExpiration(licenseSet))
                return false;

            return true;
        }

        /// <summary>
        /// If any license hardware field is "*", hardware matching is skipped but the expiration
        /// must fall within 40 days from now. For example, a set expiring 45 days from now is
        /// rejected.
        /// </summary>
        bool CheckHardwareKey(DataObjects.DTOLicenseSet licenseSet, LWHardwareLicenseInfo hwInfo)
        {
            if (licenseSet._HardwareInfo.SystemID == "*" || licenseSet._HardwareInfo.InstallationID == "*" || licenseSet._HardwareInfo.HardwareKey == "*")
            {
                if (licenseSet.ExpirationDate > System.DateTime.Now.AddDays(MAXIMAL_JOKER_EXPIRATION_DAYS)) // no more than xx days
                    return false;
                return true;
            }
            else
            {
                // A set with a prefixed hardware key is bound to one exact key. Otherwise the
                // hardware key is not compared.
                if (licenseSet._HardwareInfo.HardwareKey != null && licenseSet._HardwareInfo.HardwareKey.StartsWith(BOLicenseSet.WEBAPP_HWPREFIX))
                {
                    if (licenseSet._HardwareInfo.HardwareKey != hwInfo.HardwareKey)
                        return false;
                }

                // This is a substring test: a license installation field "INST-01-A" accepts
                // installation "INST-01".
                if (!licenseSet._HardwareInfo.InstallationID.Contains(hwInfo.InstallationID))
                    return false;
                // The system ID is compared only outside a hosted environment. HardwareInfo built
                // by InitializeLicensing always sets IsHostedEnvironment to true.
                if (!hwInfo.IsHostedEnvironment && !licenseSet._HardwareInfo.SystemID.Contains(hwInfo.SystemID))
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Both ends are inclusive by calendar day. A set starting on day 10 and expiring on day 20
        /// is valid from day 10 through day 20 and invalid on day 21.
        /// </summary>
        bool CheckExpiration(DataObjects.DTOLicenseSet licenseSet)
        {
            if (DateTime.Today < licenseSet.StartDate.Value.Date)
                return false;
            return licenseSet.ExpirationDate.Value.Date >= DateTime.Today;
        }


        /// <summary>
        /// For each set with a terminal or employee limit, emits one tuple per token with those
        /// limits, counting null as 0. Validity and integrity errors are not consulted. Tokens are
        /// not trimmed or deduplicated, unlike GetModuleTokensFromLicense.
        /// </summary>
        public List<Tuple<string, int, int>> GetModuleLicenseCounts()
        {
            var tokenList = new List<Tuple<string, int, int>>();
            foreach (var licenseSet in LicenseSetCache)
            {
                if (licenseSet.NumberOfTerminals > 0 || licenseSet.NumberOfEmployees > 0)
                {
                    var tokens = licenseSet.ModuleTokenList.Split(',');

                    foreach (var token in tokens)
                        tokenList.Add(new Tuple<string, int, int>(token, licenseSet.NumberOfTerminals ?? 0, licenseSet.NumberOfEmployees ?? 0));
                }
            }

            return tokenList;
        }


        /// <summary>
        /// Reloads the caches and picks the first set, in cache order, that has terminal capacity
        /// left. It reuses or creates a terminal row for the IP, adds an allocation row unless one
        /// exists, then reloads again. It returns true even when nothing had to be inserted.
        /// </summary>
        public bool TryAutoAddTerminal(LWTransaction tr, string moduleTokenForEmployeeTerminal, string terminalClientAddress)
        {
            InitializeLicensing(tr);
            DataObjects.DTOLicenseSet licSet = null;
            foreach (var ls in LicenseSetCache)
            {
                // Counts were set before any integrity check could throw, so a set with an
                // integrity error can still be chosen here.
                if (ls.NumberOfTerminals > 0 && ls.NumberOfTerminals > ls._AllocatedTerminalsCount)
                {
                    licSet = ls;
                    break;
                }
            }

            if(licSet == null)
                return false;

            string terminalCode = null;
            // The first terminal row with this IP is reused.
            foreach (var t in this.TerminalLicenseCache)
            {
                if (t.IPAddress == terminalClientAddress)
                {
                    terminalCode = t.Code;
                    break;
                }
            }

            if (terminalCode == null)
            {
                string terminalLicenseName = this.BL.TerminalLicense.GetNextKey(tr, 1);
                // The new key is cut to its last seven characters and prefixed with "@". For
                // example, "000000012345678" becomes "@2345678". A key shorter than seven
                // characters throws.
                terminalLicenseName = "@" + terminalLicenseName.Substring(terminalLicenseName.Length - 7);
                var term = new DataObjects.DTOTerminalLicense()
                {
                    Code        = terminalLicenseName,
                    Name        = terminalLicenseName,
                    Comment     = String.Format("Automatically added on {0}", DateTime.Now.ToString("u")),
                    IPAddress   = terminalClientAddress
                };
                this.BL.TerminalLicense.Insert(tr, term);
                terminalCode = term.Code;
            }

            // This only looks for an existing link between the chosen set and this terminal, which
            // prevents duplicate rows for that pair.
            if (UserLicenseCache.Where(ul => ul.LicenseSetName == licSet.Code && ul.TerminalCode == terminalCode).Count() == 0)
            {
                string userLicenseName = this.BL.UserLicense.GetNextKey(tr, 1);
                userLicenseName = "@" + userLicenseName.Substring(userLicenseName.Length - 7);
                var termLic = new DataObjects.DTOUserLicense()
                {
                    Code            = userLicenseName,
                    Name            = userLicenseName,
                    TerminalCode    = terminalCode,
                    LicenseSetName  = licSet.Code,
                    IsIP            = true
                };
                this.BL.UserLicense.Insert(tr, termLic);
            }
            // The reload makes the caches and counts include the rows just inserted in this
            // transaction.
            InitializeLicensing(tr);
            return true;
        }

        /// <summary>
        /// Same flow as TryAutoAddTerminal, but it checks employee capacity and links the employee
        /// ID directly, with no terminal row.
        /// </summary>
        public bool TryAutoAddEmployee(LWTransaction tr, string moduleTokenForEmployeeTerminal, int employeeID)
        {
            InitializeLicensing(tr);
            DataObjects.DTOLicenseSet licSet = null;
            foreach (var ls in LicenseSetCache)
            {
                if (ls.NumberOfEmployees > 0 && ls.NumberOfEmployees > ls._AllocatedEmployeesCount)
                {
                    licSet = ls;
                    break;
                }
            }

            if (licSet == null)
                return false;

            // An allocation for this employee on a different set does not prevent a new row on the
            // chosen set.
            if (UserLicenseCache.Where(ul => ul.LicenseSetName == licSet.Code && ul.EmployeeID == employeeID).Count() == 0)
            {
                string userLicenseName = this.BL.UserLicense.GetNextKey(tr, 1);
                userLicenseName = "@" + userLicenseName.Substring(userLicenseName.Length - 7);
                var termLic = new DataObjects.DTOUserLicense()
                {
                    Code = userLicenseName,
                    Name = userLicenseName,
                    EmployeeID = employeeID,
                    LicenseSetName = licSet.Code                    
                };
                this.BL.UserLicense.Insert(tr, termLic);
            }
            // The reload puts the new row into the caches and raises the chosen set's employee
            // count.
            InitializeLicensing(tr);
            return true;
        }



        #region cross references

        /// <summary>
        /// BL
        /// </summary>
        /// <remarks>
        /// instance of LWBusinessLogic that aggregates this instance of BO
        /// </remarks>
        public LWBusinessLogic BL { get; set; }
        /// <summary>
        /// Supplies the table name and column definitions used by the data methods below; it is
        /// registered with BL in the constructor.
        /// </summary>
        public FennoVia.Parsers.ParserLicenseSet Parser { get; set; }


		/// <summary>
		/// BOLicenseSet
		/// </summary>
		/// <remarks>
		/// Constructor of BO
		/// </remarks>
		public BOLicenseSet(LWBusinessLogic bl)
		{
			BL = bl;

            // The parser must exist before registration and before any query method runs.
            Parser = new FennoVia.Parsers.ParserLicenseSet();
			BL.RegisterParser(Parser);
			OnCreated();
		}


		#endregion
		#region database maintenance functions

		/// <summary>
		/// GetNextKey
		/// </summary>
        public string GetNextKey(ILWTransaction tr, ulong blocks = 1)
		{
			// Keys are drawn from the sequence named after this parser's table, with blocks passed
			// through unchanged.
			return BL.KeySequence.GetNextKey(tr, Parser.Table.Name, blocks);
		}

        /// <summary>
        /// GetByKey
        /// </summary>
        public DataObjects.DTOLicenseSet GetByKey(ILWTransaction tr, string code)
		{
            var query = Parser.GetNewSimpleQuery(null, null, false, -1);

            // Filters on the code column only.
            query.Where.Equal(Parser.ColumnCode, code);

            return tr.CreateCommand().ExecuteGet(query);
		}

        /// <summary>
        /// QueryAll
        /// </summary>
        public List<DataObjects.DTOLicenseSet> QueryAll(ILWTransaction tr)
        {
            // With no filter added, this reads every license set row.
            return tr.CreateCommand().ExecuteQuery(Parser.GetNewSimpleQuery(null, null, false, -1));
        }

        /// <summary>
        /// Update
        /// </summary>
        public int Update(ILWTransaction tr, DataObjects.DTOLicenseSet dto)
        {
            // Targets the rows whose code equals dto.Code; the returned int comes straight from
            // ExecuteUpdate.
            return tr.CreateCommand().ExecuteUpdate(Parser, dto, new LWWhereBuilder().Equal(Parser.ColumnCode, dto.Code));
        }

        /// <summary>
        /// Insert
        /// </summary>
        public int Insert(ILWTransaction tr, DataObjects.DTOLicenseSet dto)
        {
            // Inserts the DTO through the parser's column mapping, with no signature or integrity
            // check.
            return tr.CreateCommand().ExecuteInsert(Parser, dto);
        }

		#endregion


	}

}
