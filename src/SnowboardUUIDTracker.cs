using UnityEngine;

namespace EldaDor
{
	/// <summary>Keeps this device's id, with the hash that verifies it, in the saved data.</summary>
	public class SnowboardUUIDTracker
	{
		const string KEY_UUID = "DEVICE_UUID";
		const string KEY_VERIFICATION = "DEVICE_UUID_VERIFICATION";

		static SnowboardUUIDTracker s_instance;

		public static SnowboardUUIDTracker Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new SnowboardUUIDTracker();
				return s_instance;
			}
		}

		/// <summary>Stores the device id and its verification hash when they aren't the saved ones.</summary>
		public void SyncVerification()
		{
			string uuid = GameUtil.GetUUID();
			string verification = Encription.Md5Sum(uuid + KEYS.SERVER_HASH_KEY);
			if (PlayerPrefs.GetString(KEY_UUID) == uuid && PlayerPrefs.GetString(KEY_VERIFICATION) == verification)
				return;
			PlayerPrefs.SetString(KEY_UUID, uuid);
			PlayerPrefs.SetString(KEY_VERIFICATION, verification);
			PlayerPrefs.Save();
		}
	}
}
