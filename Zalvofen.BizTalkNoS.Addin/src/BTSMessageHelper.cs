/*
 * Copies a message stream's text into a file, and opens a file back up as a stream. Save failures
 * are logged rather than thrown.
 */
using System;
using System.IO;

namespace Zalvofen.BizTalkNoS.Addin
{
    class BTSMessageHelper
    {
       
        internal static void SaveMessage(string path, Stream data)
        {
            try
            {
                StreamReader streamReader = new StreamReader(data);
                using (StreamWriter streamWriter = new StreamWriter(path))
                {
                    streamWriter.Write(streamReader.ReadToEnd());
                    streamWriter.Flush();
                    // Rewinds the source so the caller can read the message again. This is skipped
                    // if reading or writing throws first.
                    data.Seek(0, SeekOrigin.Begin);
                    streamWriter.Close();
                }
            }
            catch (Exception e)
            {
                LoggerHelper.Error(LoggingArea.General, "BTSMessageHelper.SaveMessage:" + e.Message);
            }
        }

        internal static Stream LoadMessage(string path)
        {
            StreamReader streamReader = new StreamReader(path);
            

            return streamReader.BaseStream;
        }
    }
}
