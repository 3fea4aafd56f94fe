// Stand-in for the maker's plugin kit: the shopping-link service (inactive).
using UnityEngine;

namespace RRPlugin
{
	public class RRMobileAssociates
	{
		public bool IsActive { get { return false; } }

		public void openLink(string searchTerm, string category)
		{
			EngineHost.Output("mobile associates: open " + searchTerm + " in " + category + ": inactive");
		}
	}
}
