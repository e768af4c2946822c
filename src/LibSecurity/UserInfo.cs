using System;

namespace Minenor.LibSecurity
{
	/// <summary>
	/// Just a simple class to hold basic info about a user
	/// </summary>
	public class UserInfo
	{
		public int id;
		public string username;

		//The password stores the actual, unhashed pass while the encpassword stores the encrypted one
		string password;
		string encPassword;

		//Used for the basic disconnect function
		public DateTime LastWebRequest;

		//Timestamp last SNMP request so that we know when the user has logged off
		public DateTime LastSNMPRequest;	
	
		public byte [] hash;

		public bool valid;

		//The key used for encryption/decryption:
		private static string key;
		private static string key2;
		static UserInfo()
		{		
			key="KEY_PLACEHOLDER";
			key2="KEY2_PLACEHOLDER";
		}

		public string Password
		{
			get { return password; }
			set {
					password=value;
					encPassword=GetEncPassword();
					hash=Authenticator.md5.ComputeHash(Authenticator.encoding.GetBytes(password));
					valid=true;
				}
		}
		public void SetHashAndResetPassword(string TheHash)
		{
			hash=Authenticator.HexToBytes(TheHash);
			// Clear the unencrypted password
			password="";
		}

		public string EncPassword
		{
			get { return encPassword; }
			set {
					encPassword=value;
					// If decryption fails for any reason, valid becomes false and password keeps
					// its previous value.
					try
					{
						password=DecodeEncPass(value);
						valid=true;
					}
					catch{valid=false;}
				}
		}

		//Constructor
		public UserInfo(int _id,string _username,string _password)
		{
			password="";
			encPassword="";
			LastWebRequest=new DateTime(0);
			LastSNMPRequest=new DateTime(0);

			// id and username must be set before Password, because its setter encrypts with both.
			id=_id;
			username=_username;
			Password=_password;
		}

		public string GetEncPassword()
		{			
			// Needs a username of at least three characters, or Substring throws; for "admin" the
			// inner key starts with "min". The id-keyed layer then wraps that result.
			string encpass=Compcryption.EncryptString(password,username.Substring(username.Length-3,3) + key,"IV_PLACEHOLDER16");
			string encpass2=Compcryption.EncryptString(encpass,id.ToString() + key2,"IV_PLACEHOLDER16");
			return encpass2;
		}


		public string DecodeEncPass(string encpass)
		{
			// Undoes the layers in reverse order: the id layer first, then the username layer.
			string tmp2=Compcryption.DecryptString(encpass,id.ToString() + key2,"IV_PLACEHOLDER16");
			string tmp1=Compcryption.DecryptString(tmp2,username.Substring(username.Length-3,3) + key,"IV_PLACEHOLDER16");
			return tmp1;
		}

	}
}
