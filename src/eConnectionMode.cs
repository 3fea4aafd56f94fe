/*
 * Lists the two connection modes a match can use: Public or Private.
 */
namespace EldaDor
{
	public enum eConnectionMode { Public, Private }
}
