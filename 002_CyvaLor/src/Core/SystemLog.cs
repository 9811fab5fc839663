using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace CyvaLor.Core
{
	public class SystemLog
	{
		private static SystemLog _instance = null;
		public static SystemLog Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new SystemLog("waappdiag");
				}
				return _instance;
			}
		}

		public string Name { get; set; }

		public string FileExtension { get; set; }

		public string FileName { get { return Name + "." + FileExtension; } }

		public List<string> LogBuffer { get; set; }

		/// <summary>
		/// Sets the string used to delimit each log entry from the next.
		/// </summary>
		/// <remarks>
		/// For best results, use the separator char '\n'.
		/// </remarks>
		public string EntrySeparator { get; set; }

		/// <summary>
		/// Should this log record anything?
		/// </summary>
		public bool Active { get; set; }

		/// <summary>
		/// Writes to Console instead of or in additon to writing into the Log File, for easier debugging.
		/// </summary>
		public bool WriteToConsole { get; set; }

		/// <summary>
		/// Should this log try to keep itself emptied at the beginning of each session? EXPERIMENTAL.
		/// </summary>
		public bool SingleMode { get; set; }

		private object LockObject { get; set; }

		private bool IsSaving { get; set; }

		public SystemLog(string logName)
		{
			Name = logName;
			EntrySeparator = "\n";
			FileExtension = "log";
			LogBuffer = new List<string>();
			Active = false;
			SingleMode = false;
			LockObject = new Object();
			IsSaving = false;
			WriteToConsole = Debugger.IsAttached;
		}

		public void BeginSession()
		{
			if (SingleMode)
			{
				DeleteLog();
			}
		}

		public void Write(string log, string header = null)
		{
			// Nothing is formatted unless the entry will go somewhere; Active feeds the buffer and
			// WriteToConsole feeds the debug output.
			if (!Active && !WriteToConsole)
			{
				return;
			}
			// The sortable 's' pattern gives an ISO-like stamp such as 2014-05-01T13:45:30.
			string l = DateTime.Now.GetDateTimeFormats('s')[0];
			if (String.IsNullOrEmpty(header))
			{
				l = l + ": ";
			}
			else
			{
				l = l + " [" + header + "]: ";
			}
			l = l + log;
			if (WriteToConsole)
			{
				Debug.WriteLine(l);
			}
			if (Active)
			{
				// Save reads and removes the entries it writes under the same lock.
				lock (LockObject)
				{
					LogBuffer.Add(l);
				}
			}
		}

		public void Write(Stream stream, string header = null)
		{
			if (!Active && !WriteToConsole)
			{
				return;
			}

			string s = Utilities.StreamToString(stream);
			Write(s, header);
		}

		/// <param name="tmpfilename">
		/// The file to save to; when empty, the log's own file name is used.
		/// </param>
		public async void Save(string tmpfilename = null)
		{
			// IsSaving drops a second Save that arrives while one is still running, so the same
			// buffered entries are not appended twice.
			if (Active && LogBuffer.Count > 0 && !IsSaving)
			{
				IsSaving = true;
				var outputname = String.IsNullOrEmpty(tmpfilename) ? FileName : tmpfilename;
				// A trailing separator is added so the next save starts on its own entry. Entries
				// written while the file is being saved stay for the next Save.
				string logbufferstring;
				int savedCount;
				lock (LockObject)
				{
					savedCount = LogBuffer.Count;
					logbufferstring = String.Join(EntrySeparator, LogBuffer) + EntrySeparator;
				}

				try
				{
					var folder = Utilities.GetStorageFolder(false);
					var file = await folder.CreateFileAsync(
						outputname,
						Windows.Storage.CreationCollisionOption.OpenIfExists);
					var transaction = await file.OpenTransactedWriteAsync();
					try
					{
						using (Stream stream = transaction.Stream.AsStreamForWrite())
						{
							// Seeking to the end makes each save append to the file rather than
							// overwrite it.
							stream.Seek(0, SeekOrigin.End);

							using (var dataWriter = 
								new Windows.Storage.Streams.DataWriter(stream.AsOutputStream()))
							{
								dataWriter.WriteString(logbufferstring);
								await dataWriter.StoreAsync();
								await dataWriter.FlushAsync();
							}
						}
						await transaction.CommitAsync();
						// The saved entries are removed only after a successful commit; on failure
						// they stay buffered for the next Save.
						lock (LockObject)
						{
							LogBuffer.RemoveRange(0, savedCount);
						}
					}
					finally
					{
						if (transaction != null)
						{
							transaction.Dispose();
						}
					}
				}
				catch (Exception)
				{

				}
				finally
				{
					// IsSaving is reset even when the write fails, so a later Save can run.
					IsSaving = false;
				}
			}
		}

		public async void DeleteLog()
		{
			var log = FileName;
			var folder = Utilities.GetStorageFolder(false);
			Windows.Storage.StorageFile logFile = null;
			try
			{
				// A missing file means there is nothing to delete, so the method returns quietly.
				logFile = await folder.GetFileAsync(log);
			}
			catch (FileNotFoundException)
			{
				return;
			}
			if (logFile != null)
			{
				await logFile.DeleteAsync();
			}
		}
	}
}
