using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using EldaDor;
using EldaDor.UI;
using EldaDor.LegacyInput;
using EldaDor.UI.Localization;
using RR_GameplayFramework;
using RRPlugin;

namespace EldaDor.UI
{
	public class MultiplayerUIHandlerHelper
	{
		public eConnectionMode GUEST_CONNECTION_MODE;
		public eConnectionMode HOST_CONNECTION_MODE;
		public string HOST_NAME;
		public eMMType LAST_CONNECTION_TYPE;
		public eMMState LAST_SESSION_TYPE;
	}
}
