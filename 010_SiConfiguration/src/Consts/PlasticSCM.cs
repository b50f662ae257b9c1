/*
 * Holds a fixed changeset string and branch string; the launcher appends the changeset to versions
 * that end in ".0".
 */
namespace SiConfiguration.Consts
{
	public static class PlasticSCM
	{
		private static string changeset = "225977";
		private static string branch = "/main/prepCheck/prepCheck 5.0 Release/prepCheck 5.0.1 Release";
		public static string GetBranch() { return branch; }
		public static string GetChangeset() { return changeset; }
	}
}
