/*
 * Picks append or create mode with write access, passes it to LocalFile.Y and keeps the result in
 * the inherited I.
 */
namespace SftpServer
{
 	using System;
	using System.IO;

	internal sealed class FileWriter:DataSource
	{
		
		internal FileWriter(string path):this(path,false)
		{
		}

		
		internal FileWriter(string path, bool append):this(path,append,FileShare.None)
		{
		}

		
		internal FileWriter(string path, bool append, FileShare share)
		{
			try
			{
				I=LocalFile.Y(path,append?FileMode.Append:FileMode.Create,FileAccess.Write,share);
			}
			catch(Exception ex)
			{
				// Every failure becomes an IOException that keeps the original message and inner
				// exception.
				throw new IOException(ex.Message,ex);
			}
		}
	}
}
