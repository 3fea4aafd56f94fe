using System.Text.RegularExpressions;
using UnityEngine;

namespace EldaDor
{
	public static class GameUtil
	{
		const string UUID_KEY = "uuid";

		/// <summary>
		/// The screen rectangle (pixels) where the camera shows a UI shape (world centre and size) grown by
		/// scaleX/scaleY.
		/// </summary>
		public static Rect CreateRectAroundUIShape(Vector3 center, float width, float height, float scaleX, float scaleY, Camera camera)
		{
			Vector3 halfSize = new Vector3(width * scaleX / 2, height * scaleY / 2, 0);
			Vector3 min = camera.WorldToScreenPoint(center - halfSize);
			Vector3 max = camera.WorldToScreenPoint(center + halfSize);
			return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
		}

		/// <summary>This installation's id: made once and kept in the saved settings.</summary>
		public static string GetUUID()
		{
			string uuid = PlayerPrefs.GetString(UUID_KEY);
			if (string.IsNullOrEmpty(uuid))
			{
				uuid = System.Guid.NewGuid().ToString("N");
				PlayerPrefs.SetString(UUID_KEY, uuid);
				PlayerPrefs.Save();
			}
			return uuid;
		}

		public static bool IsValidEmail(string email)
		{
			return email != null && Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
		}
	}
}
