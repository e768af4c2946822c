using System;
using System.Collections.Generic;
using System.Text;
using Minenor.LibElements;
using Minenor.LibEquipment;
using Minenor.LibSecurity;
using nsoftware.IPWorksSSNMP;

namespace Minenor.LibSNMP
{
    /// <summary>
    /// The SNMP agent of the site: GET / GETNEXT / SET over the equipment tree (Equipment.SNMP_Get, SNMP_GetNextOID,
    /// SNMP_Set) under 1.3.6.1.4.1.26854.3.2.1, communities "login:password" checked by the Authenticator, SNMPv3 users
    /// made of the Minenor users; cold start, authentication failure and alarm traps; the MIB of the site.
    /// </summary>
    public class SNMP
    {
        public const string MinenorOID = "1.3.6.1.4.1.26854.3.2.1";
        private const string TrapColdStart = "1.3.6.1.6.3.1.1.5.1";
        private const string TrapAuthenticationFailure = "1.3.6.1.6.3.1.1.5.5";
        private static readonly string[] SecurityLevelNames = { "No Authentication", "V1 Community", "V2c Community", "V3" };
        private static readonly string[] AuthAlgoNames = { "MD5", "SHA", "Any" };
        private static readonly string[] PrivAlgoNames = { "DES", "AES", "3DES" };
        private const string CryptKey = "SNMP_KEY_PLACEHOLDER";
        private const string CryptIV = "IV_PLACEHOLDER16";

        private MinenorMonitoringGlobals minenorMonitoringGlobals;
        private Snmpagent snmpagent = new Snmpagent();
        private object syncRoot = new object();
        private bool initialized;
        private bool active = true;
        private string localEngineID = "";

        public int AgentPort = 161;
        public bool AuthenticationFailure;
        public string SNMPVersion = "V2c";          // version of the traps
        public SNMPSecurityLevel GET_SecurityLevel = SNMPSecurityLevel.V1_Community;
        public SNMPSecurityLevel SET_SecurityLevel = SNMPSecurityLevel.V1_Community;
        public SNMPV3_AuthAlgorithm theAuthAlgorithm = SNMPV3_AuthAlgorithm.MD5;
        public SNMPV3_PrivacyAlgorithm thePrivacyAlgorithm = SNMPV3_PrivacyAlgorithm.DES;
        public SNMPV3_TrapAuthAlgorithm theTrapAuthAlgorithm = SNMPV3_TrapAuthAlgorithm.MD5;
        public SNMPV3_PrivacyAlgorithm theTrapPrivacyAlgorithm = SNMPV3_PrivacyAlgorithm.DES;
        public string SNMPV3Trap_Login = "";

        public SNMP(MinenorMonitoringGlobals _minenorMonitoringGlobals)
        {
            minenorMonitoringGlobals = _minenorMonitoringGlobals;
            SNMPV3_GlobalEncryptionPassword_encrypted = "";
            SNMPV3Trap_Password_Encrypted = "";
            SNMPV3Trap_EncryptionKey_Encrypted = "";
        }

        #region Settings
        public bool Active
        {
            get { return active; }
            set
            {
                active = value;
                if (initialized)
                    snmpagent.Active = value;
            }
        }

        public string SNMPV3_LocalEngineID
        {
            get { return localEngineID; }
            set
            {
                localEngineID = value;
                if (initialized)
                    snmpagent.LocalEngineIdB = EngineId();
            }
        }

        public string SNMPV3_GlobalEncryptionPassword_encrypted { get; private set; }
        public string SNMPV3Trap_Password_Encrypted { get; private set; }
        public string SNMPV3Trap_EncryptionKey_Encrypted { get; private set; }

        public void SetSNMPV3_GlobalEncryptionPassword(string s) { SNMPV3_GlobalEncryptionPassword_encrypted = Encrypted(s); }
        public void SetSNMPV3Trap_Password(string s) { SNMPV3Trap_Password_Encrypted = Encrypted(s); }
        public void SetSNMPV3Trap_EncryptionKey(string s) { SNMPV3Trap_EncryptionKey_Encrypted = Encrypted(s); }

        // The configuration gives back the encrypted text; a new password comes in clear.
        private static string Encrypted(string value)
        {
            if (string.IsNullOrEmpty(value))
                return "";
            try
            {
                Compcryption.DecryptString(value, CryptKey, CryptIV);
                return value;
            }
            catch (Exception)
            {
                return Compcryption.EncryptString(value, CryptKey, CryptIV);
            }
        }

        private static string Plain(string encrypted)
        {
            return encrypted == "" ? "" : Compcryption.DecryptString(encrypted, CryptKey, CryptIV);
        }

        // RFC 3411 engine id of the text format, under the Daltalia enterprise number (26854)
        private byte[] EngineId()
        {
            byte[] text = Encoding.ASCII.GetBytes(localEngineID);
            byte[] id = new byte[5 + text.Length];
            new byte[] { 0x80, 0x00, 0x68, 0xE6, 0x04 }.CopyTo(id, 0);
            text.CopyTo(id, 5);
            return id;
        }

        public static string ToString_SecurityLevel(SNMPSecurityLevel l) { return SecurityLevelNames[(int)l]; }
        public static string ToString_SNMPV3AuthAlgo(SNMPV3_AuthAlgorithm a) { return AuthAlgoNames[(int)a]; }
        public static string ToString_SNMPV3PrivAlgo(SNMPV3_PrivacyAlgorithm a) { return PrivAlgoNames[(int)a - 1]; }
        public static string ToString_SNMPV3TrapAuthAlgo(SNMPV3_TrapAuthAlgorithm a) { return AuthAlgoNames[(int)a - 1]; }

        public bool SecurityLevelFromString(string s, ref SNMPSecurityLevel l)
        {
            int i = Array.IndexOf(SecurityLevelNames, s);
            if (i < 0) return false;
            l = (SNMPSecurityLevel)i;
            return true;
        }

        public bool SNMPV3AuthAlgoFromString(string s, ref SNMPV3_AuthAlgorithm a)
        {
            int i = Array.IndexOf(AuthAlgoNames, s);
            if (i < 0) return false;
            a = (SNMPV3_AuthAlgorithm)i;
            return true;
        }

        public bool SNMPV3PrivAlgoFromString(string s, ref SNMPV3_PrivacyAlgorithm a)
        {
            int i = Array.IndexOf(PrivAlgoNames, s);
            if (i < 0) return false;
            a = (SNMPV3_PrivacyAlgorithm)(i + 1);
            return true;
        }

        public bool SNMPV3TrapAuthAlgoFromString(string s, ref SNMPV3_TrapAuthAlgorithm a)
        {
            int i = Array.IndexOf(AuthAlgoNames, s);
            if (i < 0 || i > 1) return false;
            a = (SNMPV3_TrapAuthAlgorithm)(i + 1);
            return true;
        }
        #endregion

        #region Agent
        public void Init()
        {
            snmpagent.SyncRoot = syncRoot;
            snmpagent.LocalPort = AgentPort;
            snmpagent.LocalEngineIdB = EngineId();
            snmpagent.OnGetRequest += new Snmpagent.OnGetRequestHandler(snmpagent_OnGetRequest);
            snmpagent.OnGetNextRequest += new Snmpagent.OnGetNextRequestHandler(snmpagent_OnGetNextRequest);
            snmpagent.OnSetRequest += new Snmpagent.OnSetRequestHandler(snmpagent_OnSetRequest);
            AddUsers();
            initialized = true;
            snmpagent.Active = active;
        }

        public void RefreshUsers()
        {
            if (initialized)
                AddUsers();
        }

        // The "other" user answers v1/v2c (communities checked here); each user with a clear password is a v3 user.
        private void AddUsers()
        {
            lock (syncRoot)
            {
                snmpagent.ClearCache();
                snmpagent.AddUser("", 0, "", 0, "");
                string privacyPassword = Plain(SNMPV3_GlobalEncryptionPassword_encrypted);
                foreach (UserInfo user in Authenticator.MinenorUsers)
                {
                    if (user.username == "" || user.Password == "")
                        continue;
                    for (int auth = 1; auth <= 2; auth++)
                        if (theAuthAlgorithm == SNMPV3_AuthAlgorithm.Any || (int)theAuthAlgorithm == auth - 1)
                            snmpagent.AddUser(user.username, auth, user.Password, privacyPassword == "" ? 0 : (int)thePrivacyAlgorithm, privacyPassword);
                }
            }
        }

        // The user id of a request, or -1 (authentication failure) when it is below the minimum security level.
        private int Authenticate(int version, string community, string user, int securityLevel, SNMPSecurityLevel minimum)
        {
            SNMPSecurityLevel level = version == 1 ? SNMPSecurityLevel.V1_Community
                : version == 2 ? SNMPSecurityLevel.V2c_Community : SNMPSecurityLevel.V3;
            int id = version == 3 ? (securityLevel > 0 ? Authenticator.GetUserNameID(user) : -1)
                : Authenticator.AuthenticateSNMPLogPass(community);
            if (id >= 0)
                Authenticator.MinenorUsers[id].LastSNMPRequest = DateTime.Now;
            else if (minimum == SNMPSecurityLevel.No_Authentication)
                id = 0;          // no authentication asked: the rights of the administrator
            if (id < 0 || level < minimum)
            {
                AuthenticationFailure = true;
                return -1;
            }
            return id;
        }

        private static string Relative(string oid)
        {
            if (oid == MinenorOID)
                return "";
            return oid.StartsWith(MinenorOID + ".") ? oid.Substring(MinenorOID.Length + 1) : null;
        }

        // Reads an object of the site; 0 or the SNMP error status.
        private int Get(SNMPObject o, string rel, int id, int version)
        {
            SomeEnum.SetValueCode status = SomeEnum.SetValueCode.OK;
            SNMPObject_ value = null;
            try
            {
                if (rel != null && rel != "")
                    value = minenorMonitoringGlobals.site.SNMP_Get(rel, id, ref status);
            }
            catch (Exception e)
            {
                minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
                return 5;
            }
            if (status == SomeEnum.SetValueCode.ACCESS_DENIED || (value != null && !value.access_allowed))
                return 6;
            if (value == null)
            {
                if (version == 1)
                    return 2;
                o.ObjectType = SNMPObjectTypes.otNoSuchObject;
                o.Value = "";
                return 0;
            }
            o.Oid = MinenorOID + "." + rel;
            o.ObjectType = (SNMPObjectTypes)(int)value.objType;
            o.Value = value.objValue;
            return 0;
        }

        private static int Compare(string a, string b)
        {
            string[] x = a.Split('.'), y = b.Split('.');
            for (int i = 0; i < x.Length && i < y.Length; i++)
            {
                long u, v;
                long.TryParse(x[i], out u);
                long.TryParse(y[i], out v);
                if (u != v)
                    return u < v ? -1 : 1;
            }
            return x.Length - y.Length;
        }

        // The relative OID after an OID ("" at the end of the site). An OID that the equipments do not know (a subtree,
        // or one between two objects) is followed by the first object after it.
        private string NextRelative(string oid)
        {
            if (oid == MinenorOID || Compare(oid, MinenorOID) < 0)
                return "1.0";
            string rel = Relative(oid), next = "";
            if (rel == null)
                return "";
            try
            {
                next = minenorMonitoringGlobals.site.SNMP_GetNextOID(rel) ?? "";
                if (next != "" && Compare(next, rel) > 0)
                    return next;
                for (next = "1.0"; next != "" && Compare(next, rel) <= 0; )
                    next = minenorMonitoringGlobals.site.SNMP_GetNextOID(next) ?? "";
            }
            catch (Exception)
            {
                next = "";
            }
            return next;
        }

        // A GETNEXT object: the next readable object of the site.
        private int GetNext(SNMPObject o, int id, int version)
        {
            string rel = NextRelative(o.Oid);
            for (int n = 0; rel != "" && n < 100000; n++)
            {
                int status = Get(o, rel, id, 1);
                if (status == 0 || status == 5)
                    return status;
                rel = NextRelative(MinenorOID + "." + rel);  // nothing readable there: the one after
            }
            if (version == 1)
                return 2;
            o.ObjectType = SNMPObjectTypes.otEndOfMibView;
            o.Value = "";
            return 0;
        }

        private int Set(SNMPObject o, int id)
        {
            string rel = Relative(o.Oid);
            try
            {
                return rel == null || rel == "" ? 2 : minenorMonitoringGlobals.site.SNMP_Set(rel, o.Value, id);
            }
            catch (FormatException)
            {
                return 2;
            }
            catch (Exception ex)
            {
                minenorMonitoringGlobals.debug.AddToList_Exceptions(ex);
                return 5;
            }
        }

        // Serves each object of a request, up to the first error; false when the request is refused (no answer).
        private bool Serve(int version, string community, string user, int securityLevel, SNMPSecurityLevel minimum,
            Func<SNMPObject, int, int> serve, out int status, out int index)
        {
            status = 0;
            index = 0;
            int id = Authenticate(version, community, user, securityLevel, minimum);
            if (id < 0)
                return false;
            for (int i = 0; i < snmpagent.Objects.Count && status == 0; i++)
            {
                status = serve(snmpagent.Objects[i], id);
                index = status == 0 ? 0 : i + 1;
            }
            return true;
        }

        private void snmpagent_OnGetRequest(object sender, SnmpagentGetRequestEventArgs e)
        {
            int status, index;
            e.Respond = Serve(e.SNMPVersion, e.Community, e.User, e.SecurityLevel, GET_SecurityLevel,
                (o, id) => Get(o, Relative(o.Oid), id, e.SNMPVersion), out status, out index);
            e.ErrorStatus = status;
            e.ErrorIndex = index;
        }

        private void snmpagent_OnGetNextRequest(object sender, SnmpagentGetNextRequestEventArgs e)
        {
            int status, index;
            e.Respond = Serve(e.SNMPVersion, e.Community, e.User, e.SecurityLevel, GET_SecurityLevel,
                (o, id) => GetNext(o, id, e.SNMPVersion), out status, out index);
            e.ErrorStatus = status;
            e.ErrorIndex = index;
        }

        private void snmpagent_OnSetRequest(object sender, SnmpagentSetRequestEventArgs e)
        {
            int status, index;
            e.Respond = Serve(e.SNMPVersion, e.Community, e.User, e.SecurityLevel, SET_SecurityLevel,
                (o, id) => Set(o, id), out status, out index);
            e.ErrorStatus = status;
            e.ErrorIndex = index;
        }
        #endregion

        #region Traps
        public void SendTrapColdStart()
        {
            if (minenorMonitoringGlobals.site != null)
                SendTrap(TrapColdStart, null, minenorMonitoringGlobals.site.TrapTargetIPs_Mod);
        }

        public void SendTrapAuthenticationfailure()
        {
            if (minenorMonitoringGlobals.site != null)
                SendTrap(TrapAuthenticationFailure, null, minenorMonitoringGlobals.site.TrapTargetIPs_Mod);
        }

        public void SendAlarmTrap(string relTrapOID, List<SNMPObject> objects, string targetIPs)
        {
            SendTrap(MinenorOID + "." + relTrapOID, objects, targetIPs);
        }

        // Sends a trap in the configured version to each target of a comma separated list.
        private void SendTrap(string trapOID, List<SNMPObject> objects, string targetIPs)
        {
            if (!initialized || !active || targetIPs == null)
                return;
            lock (syncRoot)
            {
                snmpagent.Objects.Clear();
                if (objects != null)
                    foreach (SNMPObject o in objects)
                        snmpagent.Objects.Add(o);
                snmpagent.SNMPVersion = SNMPVersion == "V1" ? SnmpagentSNMPVersions.snmpverV1
                    : SNMPVersion == "V3" ? SnmpagentSNMPVersions.snmpverV3 : SnmpagentSNMPVersions.snmpverV2c;
                foreach (string target in targetIPs.Split(','))
                {
                    string ip = target.Trim();
                    if (ip == "" || ip == "inherit")
                        continue;
                    try
                    {
                        if (SNMPVersion == "V3")
                            snmpagent.SendSecureTrap(ip, trapOID, SNMPV3Trap_Login, (int)theTrapAuthAlgorithm, Plain(SNMPV3Trap_Password_Encrypted),
                                (int)theTrapPrivacyAlgorithm, Plain(SNMPV3Trap_EncryptionKey_Encrypted));
                        else
                            snmpagent.SendTrap(ip, trapOID);
                    }
                    catch (Exception e)
                    {
                        minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
                    }
                }
            }
        }
        #endregion

        #region MIB
        public void AddMibToStringBuilder(ref StringBuilder sb)
        {
            sb.Append("DALTALIA-MINENOR-MIB DEFINITIONS ::= BEGIN\n\n");
            sb.Append("IMPORTS\n");
            sb.Append("    enterprises, Integer32, Unsigned32, OBJECT-TYPE, NOTIFICATION-TYPE FROM SNMPv2-SMI\n");
            sb.Append("    DisplayString, RowStatus FROM SNMPv2-TC\n");
            sb.Append("    MODULE-COMPLIANCE, OBJECT-GROUP, NOTIFICATION-GROUP FROM SNMPv2-CONF;\n\n");
            sb.Append("daltalia            OBJECT IDENTIFIER ::= { enterprises 26854 }\n");
            sb.Append("minenorMonitoring   OBJECT IDENTIFIER ::= { daltalia 3 2 }\n\n");
            AddEquipmentMib(ref sb, minenorMonitoringGlobals.site, "site", "minenorMonitoring", 1);
            sb.Append("END\n");
        }

        // The equipment and its sub-equipments (levels 0 to 3, as served), each under its relative OID.
        private void AddEquipmentMib(ref StringBuilder sb, Equipment equipment, string identifier, string parentIdentifier, int subOID)
        {
            equipment.GetMyMib(ref sb, identifier, parentIdentifier, subOID);
            foreach (Equipment sub in equipment.ListOfSubEquipment)
            {
                if (sub.myLevel >= 4 || sub.SNMP_relOID.Length <= equipment.SNMP_relOID.Length || !sub.SNMP_relOID.StartsWith(equipment.SNMP_relOID))
                    continue;
                string[] rel = sub.SNMP_relOID.Substring(equipment.SNMP_relOID.Length).TrimEnd('.').Split('.');
                string name = sub.mySNMP_name;
                if (name == "undefined")
                {
                    StringBuilder clean = new StringBuilder(identifier);
                    foreach (char c in sub.shortname)
                        if (char.IsLetterOrDigit(c))
                            clean.Append(clean.Length == identifier.Length ? char.ToUpper(c) : c);
                    name = clean.ToString() + sub.id;
                }
                AddEquipmentMib(ref sb, sub, name, identifier + (rel.Length > 1 ? " " + string.Join(" ", rel, 0, rel.Length - 1) : ""),
                    int.Parse(rel[rel.Length - 1]));
            }
        }
        #endregion
    }
}
