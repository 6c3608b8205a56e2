/*
 * Maps a content hash to a cached file under a base folder and tracks, per hash, whether it may be
 * read or written, in one concurrent dictionary shared by all callers. Every path is built from
 * BaseFolder, which stays null until SetBaseFolder sets it. The Can… methods record a hash on
 * first sight, with flags taken from whether the file exists. Later calls return the recorded
 * flags instead of checking the disk again. WriteCachedFile clears ReadReady while saving, then
 * marks the hash readable and no longer writable.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace BridaTix.Common
{
	/// <summary>
	/// classe di utilità per utilizzare la cache dei file
	/// </summary>
	public static class FileCacheManager
	{
		private static string _baseFolder;
		public static string BaseFolder
		{
			get
			{
				return _baseFolder;
			}
		}

		public static void SetBaseFolder(string baseFolder)
		{
			_baseFolder = baseFolder;
		}

		/// <summary>
		/// Groups files by the first character of the hash, e.g. hash "ab12" gives
		/// CachedDocs\a\ab12; an empty hash makes Substring throw.
		/// </summary>
		private static string CachedFileName(string hash)
		{
			return @"CachedDocs\"
			+ hash.Substring(0, 1)
			+ @"\"
			+ hash;
		}

		public static bool ExistsCachedFile(string hash)
		{
			return FileUtility.ExistsFile(BaseFolder, CachedFileName(hash));
		}

		public static bool CanReadCachedFile(string hash)
		{
			bool exists = ExistsCachedFile(hash);
			bool canRead = exists;
			// Once a hash is recorded, the stored flag wins even if the file has since appeared on
			// disk or vanished from it.
			if (_fileRequests.ContainsKey(hash))
			{
				canRead = _fileRequests[hash].ReadReady;
			}
			else
			{
				// TryAdd does nothing if another thread recorded the hash first, so the first
				// recorded flags are kept.
				_fileRequests.TryAdd(hash, new FileRequestedStatus() { Hash = hash, ReadReady = exists, WriteReady = !exists });
			}
			return canRead;
		}

		public static byte[] ReadCachedFile(string hash)
		{
			string fileName = FileUtility.GetUrlFromRelativePath(BaseFolder, CachedFileName(hash));
			return FileUtility.LoadBinaryFile(fileName);
		}

		public static bool CanWriteCachedFile(string hash)
		{
			bool exists = ExistsCachedFile(hash);
			bool canWrite = !exists;
			if (_fileRequests.ContainsKey(hash))
			{
				canWrite = _fileRequests[hash].WriteReady;
			}
			else
			{
				_fileRequests.TryAdd(hash, new FileRequestedStatus() { Hash = hash, ReadReady = exists, WriteReady = !exists });
			}
			return canWrite;
		}

		public static bool WriteCachedFile(string hash, byte[] data)
		{
			if (CanWriteCachedFile(hash))
			{
				// Clearing ReadReady during the save makes CanReadCachedFile return false for this
				// hash until the write finishes.
				if (_fileRequests.ContainsKey(hash))
				{
					_fileRequests[hash].ReadReady = false;
				}
				else
				{
					_fileRequests.TryAdd(hash, new FileRequestedStatus() { Hash = hash, ReadReady = false, WriteReady = true });
				}
				string fileName = FileUtility.GetUrlFromRelativePath(BaseFolder, CachedFileName(hash));
				FileUtility.SaveBinaryFile(fileName, data);
				// After a successful save, readers see true and later write attempts for this hash
				// return false.
				_fileRequests[hash].ReadReady = true;
				_fileRequests[hash].WriteReady = false;
				return true;
			}
			// Reached when the hash is already cached or marked not writable; nothing is written.
			return false;
		}

		private static ConcurrentDictionary<string, FileRequestedStatus> _fileRequests = new ConcurrentDictionary<string, FileRequestedStatus>();
	}

	internal class FileRequestedStatus
	{
		public string Hash { get; set; }
		public bool ReadReady { get; set; }
		public bool WriteReady { get; set; }
	}
}
