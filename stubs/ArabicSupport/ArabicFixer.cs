// Stand-in for the ArabicSupport package: src only imports the namespace (a namespace exists only with a type in it).
namespace ArabicSupport
{
	public static class ArabicFixer
	{
	}
}
