/*
 * Three states: none yet, or the host side or the join side.
 */
namespace EldaDor
{
	public enum eMMState { none, host, join }
}
