using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Minenor.LibRegistration
{
    /// <summary>
    /// A licence file (licenseKey*.xml):
    /// &lt;licenseKey&gt;&lt;MAC_Address&gt;..&lt;/MAC_Address&gt;&lt;Options&gt;battery,asset&lt;/Options&gt;&lt;Signature&gt;..&lt;/Signature&gt;&lt;/licenseKey&gt;
    /// The signature is the RSA (SHA-256) signature of "MAC_Address;Options" in base64, made with the private key of the
    /// licence issuer. Only the public key is here: this program checks keys, it cannot make any.
    /// </summary>
    public class LicenseKey
    {
        public string MAC_Address;
        public string Options;
        private byte[] signature;

        private const string IssuerPublicKey = "<RSAKeyValue><Modulus>"
            + "2mUed/FT5vjF8gtgCrmYwtJBdfAhO8UCEj/DmbSJi3CMrSl8CEAwHHFUdSlBqrCzz68Rw7XeCzEvA7a4MUhQgw3WzVtgenLI5nz1Od9jS58yMgD5jqwvuOzAVg7UI5lZ"
            + "Es5rHv0MCrguXoGchZHtL4UxXLEHDTFP3AA/yLuX/BPutQaWlBiyBjy+4nvbhw+JIKD6FucBAkEnhY6LR03N8s7G0UsQ59TBPKFMy+IxwaGi79k0/c1n5StK6rF4kDt8"
            + "PECIfoVtEaY40/mEiVPAWHth08SDrwOvdbXHBR3HIh7bkGa9Qe8uj2+J5VDOPDNAP84IPQt61Du2gT3wBTWjlQ=="
            + "</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        /// <summary>
        /// Reads the licence file; InvalidLicenseFormatException if it is not a licence file.
        /// </summary>
        public LicenseKey(string filename)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                using (FileStream file = File.OpenRead(filename))   // the literal file name (no URI)
                    doc.Load(file);
            }
            catch (XmlException)
            {
                throw new InvalidLicenseFormatException();
            }
            XmlNode mac = doc.SelectSingleNode("/licenseKey/MAC_Address");
            XmlNode options = doc.SelectSingleNode("/licenseKey/Options");
            XmlNode sign = doc.SelectSingleNode("/licenseKey/Signature");
            if (mac == null || options == null || sign == null)
                throw new InvalidLicenseFormatException();

            MAC_Address = mac.InnerText.Trim();
            Options = options.InnerText.Trim();
            try
            {
                signature = Convert.FromBase64String(sign.InnerText.Trim());
            }
            catch (FormatException)
            {
                signature = new byte[0];
            }
        }

        /// <summary>
        /// True if the signature of the issuer covers this MAC address and these options.
        /// </summary>
        public bool IsValid()
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(IssuerPublicKey);
                byte[] signed = Encoding.UTF8.GetBytes(MAC_Address + ";" + Options);
                if (signature.Length != rsa.KeySize / 8)
                    return false;
                try
                {
                    return rsa.VerifyData(signed, "SHA256", signature);
                }
                catch (CryptographicException)
                {
                    return false;
                }
            }
        }
    }
}
