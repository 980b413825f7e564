using System;
using Microsoft.Win32;
namespace TowersHanoi
{
	/// <summary>
	/// The licence check: the registration key saved for this user must equal the code that is
	/// derived from this machine's key.
	/// </summary>
	internal class Keycode
	{
		private const string RegPfad=@"Software\TowersHanoi";
		private const string RegName="RegKey";

		/// <summary>
		/// This machine's key: eight hex digits hashed from the machine name.
		/// </summary>
		public static string GetDeviceKey()
		{
			uint hash=5381;
			foreach (char c in Environment.MachineName.ToUpper())
			{
				hash=hash*33+c;
			}
			return hash.ToString("X8");
		}
		/// <summary>
		/// Returns the saved registration key, or "" when none is saved.
		/// </summary>
		public static string LoadRegKey()
		{
			RegistryKey key=Registry.CurrentUser.OpenSubKey(RegPfad);
			if (key==null)
			{
				return "";
			}
			string regkey=Convert.ToString(key.GetValue(RegName,""));
			key.Close();
			return regkey;
		}
		public static void SaveRegKey(string regKey)
		{
			RegistryKey key=Registry.CurrentUser.CreateSubKey(RegPfad);
			key.SetValue(RegName,regKey);
			key.Close();
		}
		public static bool CheckCode(string deviceKey,string regKey)
		{
			return regKey==GetRegCode(deviceKey);
		}
		/// <summary>
		/// The registration code of a device key: eight digits from a second hash over the key.
		/// </summary>
		private static string GetRegCode(string deviceKey)
		{
			uint code=7;
			foreach (char c in deviceKey)
			{
				code=(code^c)*16777619;
			}
			return (code%100000000).ToString("D8");
		}
	}
}
