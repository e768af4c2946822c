/*
 * Keeps a static table of user accounts and checks username/password pairs against it, storing
 * each user's secret either as plain text or as an MD5 digest. Init seeds six accounts from the
 * globals' default password. UpdateFromConfig then overwrites a slot from a "name:secret" string,
 * recomputes the mode flags and asks the SNMP component to refresh its users. Authenticate finds a
 * user's index by name and compares either the plain text or the MD5 of the UTF-8 password,
 * returning that index or -1. The user list, mode and MD5 flag are static, so they are shared by
 * every instance and caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

namespace Minenor.LibSecurity
{

    public class Authenticator
    {
        /// <summary>
        /// Slots 0–5 are the ones UpdateFromConfig and GetStringLogPassword address, and
        /// HasWriteAccess grants write access only to slot 0.
        /// </summary>
        public static List<UserInfo> MinenorUsers = new List<UserInfo>();
        private MinenorMonitoringGlobals minenorMonitoringGlobals;
        public static AuthenticationMode theAuthenticationMode = AuthenticationMode.Basic_access;

        /// <summary>
        /// True while some named user has an empty Password, meaning its secret is held only as a
        /// hash; RefreshAuthenticationMode recomputes it.
        /// </summary>
        public static bool MD5PasswordHashStillInUse = false;

        /// <summary>
        /// No byte-order mark, and invalid characters are replaced instead of throwing, so the
        /// bytes hashed in Authenticate never include a preamble.
        /// </summary>
        public static System.Text.Encoding encoding = new UTF8Encoding(false, false);
        /// <summary>
        /// A single hasher shared by all callers; Authenticate locks on it around each ComputeHash
        /// call.
        /// </summary>
        public static MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

        public Authenticator(MinenorMonitoringGlobals _minenorMonitoringGlobals)
        {
            minenorMonitoringGlobals = _minenorMonitoringGlobals;
        }

        /// <summary>
        /// Must run before UpdateFromConfig, which indexes MinenorUsers[num] directly; a second
        /// call appends six more entries, and name lookup still returns the first match.
        /// </summary>
        public void Init()
        {
            MinenorUsers.Add(new UserInfo(0, "admin", minenorMonitoringGlobals.default_admin_password));
            MinenorUsers.Add(new UserInfo(1, "user1", minenorMonitoringGlobals.default_admin_password));
            MinenorUsers.Add(new UserInfo(2, "user2", minenorMonitoringGlobals.default_admin_password));
            MinenorUsers.Add(new UserInfo(3, "user3", minenorMonitoringGlobals.default_admin_password));
            MinenorUsers.Add(new UserInfo(4, "user4", minenorMonitoringGlobals.default_admin_password));
            MinenorUsers.Add(new UserInfo(5, "user5", minenorMonitoringGlobals.default_admin_password));
        }

        public enum AuthenticationMode
        {
            Basic_access,
            Digest_access
        }

        /// <summary>
        /// Basic is always accepted. Digest is refused (false) while a hash-only user exists, and
        /// RefreshAuthenticationMode runs first so that flag reflects the current table.
        /// </summary>
        public static bool SetAuthenticationMode(AuthenticationMode anAuth)
        {
            RefreshAuthenticationMode();
            if (anAuth == AuthenticationMode.Basic_access)
            {
                theAuthenticationMode = AuthenticationMode.Basic_access;
                return true;
            }
            if (MD5PasswordHashStillInUse) // if we get a password in md5, then we can't do digest
                return false;

            theAuthenticationMode = anAuth;
            return true;
        }


        /// <summary>
        /// Any entry with a name but an empty Password forces Basic mode and sets the flag; the
        /// flag clears only when a full scan finds no such entry.
        /// </summary>
        public static void RefreshAuthenticationMode()
        {
            bool b = false;
            for (int i = 0; i < MinenorUsers.Count; i++)
            {
                if (MinenorUsers[i].username != "" && MinenorUsers[i].Password == "")
                {
                    theAuthenticationMode = AuthenticationMode.Basic_access;
                    b = true;
                }
            }

            MD5PasswordHashStillInUse = b;
        }

        /// <summary>
        /// Ordinal, case-sensitive match; the first matching index wins.
        /// </summary>
        public static int GetUserNameID(string name)
        {
            for (int i = 0; i < MinenorUsers.Count; i++)
                if (MinenorUsers[i].username == name)
                    return i;
            return -1;
        }

        /// <summary>
        /// The colon must sit at index 4 or later, so "admin:secret" (colon at 5) is applied but
        /// "bob:x" (colon at 3) is ignored. Secret length selects storage: under 32 characters is a
        /// plain password, exactly 32 is taken as a hex digest, longer goes to EncPassword.
        /// </summary>
        public void UpdateFromConfig(int num, string name_hash)
        {
            if (num < 0 || num > 5)
                return;

            int index = name_hash.IndexOf(':');
            if (index > 3)
            {
                // Only the first colon splits, so a secret containing colons stays whole.
                string hash = name_hash.Remove(0, index + 1);
                string username = name_hash.Substring(0, index);
                MinenorUsers[num].username = username;
                if (hash.Length < 32)
                {
                    MinenorUsers[num].Password = hash;
                }
                else if (hash.Length == 32)
                {
                    MinenorUsers[num].SetHashAndResetPassword(hash);                    
                }
                else
                {
                    MinenorUsers[num].EncPassword = hash;
                }
            }

            // Runs even when the input was rejected above.
            RefreshAuthenticationMode();
            minenorMonitoringGlobals.snmp.RefreshUsers();
        }

        /// <summary>
        /// Hash-only users yield "name:" plus the uppercase hex of their digest; others yield their
        /// EncPassword. Indexes outside 0–5 give "error".
        /// </summary>
        public static string GetStringLogPassword(int num)
        {
            if (num < 6 && num >= 0)
            {
                if (MinenorUsers[num].Password == "")
                    return MinenorUsers[num].username + ":" + BytesToHex(MinenorUsers[num].hash);
                return MinenorUsers[num].username + ":" + MinenorUsers[num].EncPassword;
            }
            return "error";
        }

        public static string BytesToHex(byte[] bytes)
        {
            StringBuilder builder = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                builder.Append(b.ToString("X2"));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Same as BytesToHex but lowercase: {0xAB} gives "ab" instead of "AB".
        /// </summary>
        public static string BytesToHexMin(byte[] bytes)
        {
            StringBuilder builder = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                builder.Append(b.ToString("x2"));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Each pair of characters becomes one byte: "0aFF" gives {0x0A, 0xFF}. An odd length
        /// throws ArgumentException, and a non-hex pair makes byte.Parse throw.
        /// </summary>
        public static byte[] HexToBytes(string hex)
        {
            if (hex.Length % 2 != 0)
            {
                throw new ArgumentException("String must have an even length", "hex");
            }
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = byte.Parse(hex.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
            }
            return bytes;
        }

        private static bool BytesEquals(byte[] array1, byte[] array2)
        {
            if (array1.Length != array2.Length)
                return false;
            for (int i = 0; i < array1.Length; i++)
                if (array1[i] != array2[i])
                    return false;
            return true;
        }

        public static int Authenticate(string username, string password)
        {
            if (username == null)
                return -1;
            if (password == null)
                return -1;

            int num = GetUserNameID(username);
            if (num != -1)
            {
                // An empty Password means the secret is stored only as a hash, so the UTF-8 bytes
                // of the supplied password are hashed and compared byte by byte.
                if (MinenorUsers[num].Password == "")
                {
                    lock (md5)
                    {
                        if (BytesEquals(MinenorUsers[num].hash, md5.ComputeHash(encoding.GetBytes(password))))
                            return num;
                        else
                            return -1;
                    }
                }
                else
                {
                    if (MinenorUsers[num].Password == password)
                        return num;
                    return -1;
                }
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Needs exactly one colon: "admin:pw" is checked, while "admin:p:w" or a string without a
        /// colon returns -1.
        /// </summary>
        public static int AuthenticateSNMPLogPass(string logpass)
        {
            string[] param = logpass.Split(':');
            if (param.Length != 2)
                return -1;

            return Authenticate(param[0], param[1]);
        }

        /// <summary>
        /// Only the user at index 0 ("admin" after Init) gets true; unknown names get false.
        /// </summary>
        public static bool HasWriteAccess(string user)
        {
            int usernumber = GetUserNameID(user);
            if (usernumber == -1)
                return false;
            if (usernumber == 0)
                return true;
            return false;
        }

    }
}
