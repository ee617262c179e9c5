/*
 * Static helpers that each take a directory path and are called without an instance.
 */
namespace Brimera.Common
{
	public static class DirectoryServices
	{
		public static void CreateIfDirectoryNotExists (string dirPath)
		{
		}

		public static void DeleteFiles (string archivedDir)
		{
		}
	}
}
