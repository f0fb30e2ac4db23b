using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace PDFEditor {
	/// <summary>
	/// Single instance, reached through Me because the constructor is private. Keeps the trial
	/// start and the registration in the current user's key of the program.
	/// </summary>
	public class RegistrationManager {
		private const string KeyPath = "Software\\Classic PDF Editor";
		private const string FirstRunValue = "FirstRun";
		private const string UserNameValue = "UserName";
		private const string RegKeyValue = "RegKey";
		private const int TrialDays = 30;

		/// <summary>
		/// The public half of the seller's key pair. A registration key is the base64 RSA
		/// signature (PKCS#1, SHA-256) of the user's name, which only the private half can make.
		/// </summary>
		private const string PublicKey = "<RSAKeyValue><Modulus>uB6xxfRZUapv9uiNmrervD9e+y0ZSJo947+ZMmkzREJZQ6CftQUK14TIkHy2VPd1jJruOBtSrRWiGctTmLZOVgGCpw66ZMFD0PlXWAI4vtR2ba9oiU6Uj0Q02zheOpJ7F4Eq60p8n+nQS2L0JkoihaKNlZinfyEamXNK2VFbzZs=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

		private RegistrationManager() {
		}

		/// <summary>
		/// The stored name and key are verified again on every call.
		/// </summary>
		public bool IsRegistered() {
			using(RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath)) {
				if(key == null)
					return false;
				return IsValidKey(key.GetValue(UserNameValue) as string, key.GetValue(RegKeyValue) as string);
			}
		}

		/// <summary>
		/// The first call records today as the trial's first day; the trial has expired from
		/// TrialDays days after it.
		/// </summary>
		public bool IsSoftwareExpired() {
			using(RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath)) {
				DateTime firstRun;
				if(!DateTime.TryParseExact(key.GetValue(FirstRunValue) as string, "yyyy-MM-dd",
					CultureInfo.InvariantCulture, DateTimeStyles.None, out firstRun)) {
					firstRun = DateTime.Today;
					key.SetValue(FirstRunValue, firstRun.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
				}
				return DateTime.Today >= firstRun.AddDays(TrialDays);
			}
		}

		/// <summary>
		/// Stores the name and key only when the key verifies, and tells whether it did.
		/// </summary>
		public bool Register(string userName, string regKey) {
			if(!IsValidKey(userName, regKey))
				return false;

			using(RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath)) {
				key.SetValue(UserNameValue, userName);
				key.SetValue(RegKeyValue, regKey);
			}
			return true;
		}

		private bool IsValidKey(string userName, string regKey) {
			if(userName == null || regKey == null)
				return false;
			try {
				using(RSACryptoServiceProvider rsa = new RSACryptoServiceProvider()) {
					rsa.FromXmlString(PublicKey);
					return rsa.VerifyData(Encoding.UTF8.GetBytes(userName), "SHA256", Convert.FromBase64String(regKey));
				}
			} catch(FormatException) {
				return false;
			} catch(CryptographicException) {
				return false;
			}
		}

		public static RegistrationManager Me = new RegistrationManager();
	}
}
