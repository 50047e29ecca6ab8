/*
 * Loads an assembly embedded as a manifest resource of the running assembly and records it in a
 * static table keyed by its full name, which Get later reads. Load first tries to load straight
 * from the resource bytes; if that throws, it writes the bytes to a file in the temp folder and
 * loads from that file. The write is skipped when a file already there has the same SHA1 hash.
 */
using System;
using System.IO;
using System.Runtime;
using System.Reflection;
using System.Collections.Generic;
using System.Security.Cryptography;

public sealed class EmbeddedAssemblyLoader
{
	/// <summary>
	/// Created on the first Load call. It is keyed by Assembly.FullName, so Get needs the full
	/// display name, not a simple name.
	/// </summary>
	private static Dictionary<string, Assembly> loadedAssemblies;
	public static void Load(string resourceName, string fileName)
	{
		if (EmbeddedAssemblyLoader.loadedAssemblies == null) {
			EmbeddedAssemblyLoader.loadedAssemblies = new Dictionary<string, Assembly>();
		}
		byte[] data = null;
		Assembly assembly = null;
		Assembly executingAssembly = Assembly.GetExecutingAssembly();
		using (Stream stream =  executingAssembly.GetManifestResourceStream(resourceName)) {
			if (stream == null) {
				throw new Exception(resourceName + " is not found in Embedded Resources.");
			}
			data = new byte[(int)stream.Length];
			stream.Read(data, 0, (int)stream.Length);
			// Any exception from loading the bytes is swallowed, and control falls through to the
			// temp-file path below, which reuses data.
			try {
				assembly = Assembly.Load(data);
				EmbeddedAssemblyLoader.loadedAssemblies.Add(assembly.FullName, assembly);
				return;
			} catch  {
			}
		}
		bool upToDate = false;
		string tempPath = "";
		using (SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider()) {
			try {
				// Both hashes are compared as uppercase hex strings with the dashes that
				// BitConverter inserts removed.
				string resourceHash =  BitConverter.ToString(sha1.ComputeHash(data)).Replace("-", string.Empty);
				tempPath = Path.GetTempPath() + fileName;
				if (File.Exists(tempPath)) {
					byte[] fileData = File.ReadAllBytes(tempPath);
					string fileHash = BitConverter.ToString(sha1.ComputeHash(fileData)).Replace("-", string.Empty);
					if (resourceHash == fileHash) {
						upToDate = true;
					} else {
						upToDate = false;
					}
				} else {
					upToDate = false;
				}
			} finally  {
				(sha1 as IDisposable).Dispose();
			}
			// A missing file or a different hash leads to the bytes being written over tempPath
			// before loading.
			if (!upToDate) {
				File.WriteAllBytes(tempPath, data);
			}
			assembly = Assembly.LoadFile(tempPath);
			EmbeddedAssemblyLoader.loadedAssemblies.Add(assembly.FullName, assembly);
		}
	}
	public static Assembly Get(string fullName)
	{
		// Returns null before any Load has run, and for a name that was never recorded.
		if (EmbeddedAssemblyLoader.loadedAssemblies == null || EmbeddedAssemblyLoader.loadedAssemblies.Count == 0) {
			return null;
		}
		Dictionary<string, Assembly> assemblies = EmbeddedAssemblyLoader.loadedAssemblies;
		if (!assemblies.ContainsKey(fullName)) {
			return null;
		}
		return assemblies[fullName];
	}
	static EmbeddedAssemblyLoader()
	{
	}
}
