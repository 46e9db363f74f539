/*
 * Copy is one iterator. CopyFilesSynch runs it to the end in the calling frame, and
 * CopyFilesAsynch runs it as a coroutine, yielding after each file. Each run resets the shared
 * result, the stop flag and the copying flag. It ends by calling onFinished or onStopped, after an
 * optional garbage collection.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Copies the files of one folder under the persistent data path into another, either at once or
/// one file per frame; a copy in progress can be stopped.
/// </summary>
public class FilesCopier : MonoBehaviour
{
	public struct CopyResult
	{
		public int numFilesCopied;
	}

	/// <summary>
	/// Reset when each copy starts, so it counts the current run's files, including partway through
	/// or after a stop.
	/// </summary>
	CopyResult result;
	bool stopRequested;
	bool copying;

	bool collectGarbageAfterCopy = true;

	public bool CollectGarbageAfterCopy
	{
		get { return collectGarbageAfterCopy; }
		set { collectGarbageAfterCopy = value; }
	}

	public CopyResult Result
	{
		get { return result; }
	}

	public void CopyFilesSynch(string srcFolder, string dstFolder, Action onFinished, Action onStopped)
	{
		IEnumerator copy = Copy(srcFolder, dstFolder, onFinished, onStopped);
		while (copy.MoveNext())
		{
		}
	}

	public void CopyFilesAsynch(string srcFolder, string dstFolder, Action onFinished, Action onStopped)
	{
		StartCoroutine(Copy(srcFolder, dstFolder, onFinished, onStopped));
	}

	public void StopCopy()
	{
		if (copying)
		{
			stopRequested = true;
		}
	}

	IEnumerator Copy(string srcFolder, string dstFolder, Action onFinished, Action onStopped)
	{
		copying = true;
		stopRequested = false;
		result = new CopyResult();

		if (!FilesUtility.ExistDirectoryAtDataPath(dstFolder))
		{
			FilesUtility.MakeDirectoryAtDataPath(dstFolder);
		}
		string dstPath = FilesUtility.Persistent_Data_Path + Path.AltDirectorySeparatorChar + dstFolder;
		string[] files = FilesUtility.GetDirectoryFiles(srcFolder);
		// A null file list counts as empty, so the copy ends at once with onFinished.
		if (files == null)
		{
			files = new string[0];
		}

		for (int i = 0; i < files.Length; i++)
		{
			// Checked only before each file, so the file in progress finishes. A stop requested
			// after the last file has been copied is ignored, and onFinished runs.
			if (stopRequested)
			{
				copying = false;
				if (CollectGarbageAfterCopy)
					GC.Collect();
				if (onStopped != null)
					onStopped();
				yield break;
			}
			// Overwrites a file of the same name already in the destination.
			File.Copy(files[i], dstPath + Path.AltDirectorySeparatorChar + Path.GetFileName(files[i]), true);
			result.numFilesCopied++;
			yield return null;
		}

		copying = false;
		if (CollectGarbageAfterCopy)
			GC.Collect();
		if (onFinished != null)
			onFinished();
	}
}
