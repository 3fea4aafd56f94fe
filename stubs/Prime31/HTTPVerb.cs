// Stand-in for the Prime31 plugins' HTTPVerb (the method of a web request).
namespace Prime31
{
	public enum HTTPVerb { GET }
}
