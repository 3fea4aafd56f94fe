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
	public enum UISound { BACK_SOUND, CHANGE_SELECTION_SOUND, CLICK_SOUND, CONTINUE_SOUND, LOCKED_SOUND, PURCHASE_CONFIRM }
}
