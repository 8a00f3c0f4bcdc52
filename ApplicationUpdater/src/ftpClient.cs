/*
 * Small FTP client built on FtpWebRequest, with server, user and password held as plain
 * properties. Download asks the server for the file size, then streams the file into a local
 * folder in 2048-byte chunks, reporting progress through one reused ftpEventArgs instance.
 * GetFileList and getFileSize each issue a single listing or size request. Each operation returns
 * false on failure and keeps the exception message in LastError instead of throwing.
 */
using System;
using System.Net;
using System.IO;
using System.Text;

namespace ApplicationUpdater
{
    internal class ftpClient
    {
        private string _ftpServerIP;
        private string _ftpUserID;
        private string _ftpPassword;
        private string _lastError;

        public class ftpEventArgs : EventArgs
        {
            public string FileName;
            public long BytesToRead;
            public int BytesRead;
        }

        public event EventHandler<ftpEventArgs> DownloadProgress;
        /// <summary>
        /// One instance is changed and re-sent for every progress event, so a handler that keeps it
        /// sees later values.
        /// </summary>
        private ftpEventArgs ftpEA;

        #region class properties

        public string ftpServerIP
        {
            get { return _ftpServerIP; }
            set { _ftpServerIP = value; }
        }

        public string ftpUserID
        {
            get { return _ftpUserID; }
            set { _ftpUserID = value; }
        }

        public string ftpPassword
        {
            get { return _ftpPassword; }
            set { _ftpPassword = value; }
        }

        public string LastError
        {
            get { return _lastError; }
        }

        #endregion

        internal ftpClient() {
            ftpEA = new ftpEventArgs();
        }

        public bool Download(string filePath, string fileName)
        {
            if (!Directory.Exists(filePath)) {
                Directory.CreateDirectory(filePath);
            }

            FileStream outputStream = null;
            FtpWebResponse response = null;
            Stream ftpStream = null;
            try
            {
                ftpEA.FileName = fileName;
                // BytesToRead of -1 means the size is not known yet; this first event announces
                // the file.
                ftpEA.BytesToRead = -1;
                ftpEA.BytesRead = 0;
                if(DownloadProgress != null) { DownloadProgress(this, ftpEA); }

                // A name such as "..\a.exe" resolves outside the folder and is refused before any
                // file is created.
                string outputPath = Path.GetFullPath(filePath + "\\" + fileName);
                // The trailing separator keeps a sibling such as "C:\Updates2\x" from matching a
                // folder "C:\Updates".
                string basePath = Path.GetFullPath(filePath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                if (!outputPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase)) {
                    throw new ArgumentException("The file name '" + fileName + "' does not refer to a file in the download folder.");
                }

                FtpWebRequest reqFTP;
                // The local file is created or truncated before any network request, so a failed
                // download leaves an empty or partial file.
                outputStream = new FileStream(outputPath, FileMode.Create);

                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + "/" + fileName));
                // A separate GetFileSize request supplies the total for progress; its response is
                // closed before the download request is made.
                reqFTP.Method = WebRequestMethods.Ftp.GetFileSize;
                reqFTP.UseBinary = true;
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                response = (FtpWebResponse)reqFTP.GetResponse();

                ftpEA.BytesToRead = response.ContentLength;
                if(DownloadProgress != null) { DownloadProgress(this, ftpEA); }
                response.Close();

                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + "/" + fileName));
                reqFTP.Method = WebRequestMethods.Ftp.DownloadFile;
                reqFTP.UseBinary = true;
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                response = (FtpWebResponse)reqFTP.GetResponse();

                ftpStream = response.GetResponseStream();
                
                int bufferSize = 2048;
                int readCount;
                byte[] buffer = new byte[bufferSize];
                // BytesRead is a running total. If every read fills the buffer, a 5000-byte file
                // reads 2048, 2048, 904 and 0, giving events of 2048, 4096, 5000 and 5000.
                ftpEA.BytesRead = readCount = ftpStream.Read(buffer,0,bufferSize);
                if (DownloadProgress != null) { DownloadProgress(this, ftpEA); }

                while(readCount > 0)    {
                    outputStream.Write(buffer,0,readCount);
                    readCount = ftpStream.Read(buffer,0,bufferSize);
                    ftpEA.BytesRead += readCount;
                    if(DownloadProgress != null) { DownloadProgress(this, ftpEA); }
                }
                ftpStream.Close();
                outputStream.Close();
                response.Close();

                // FileName "-" with BytesToRead -1 marks the end of a transfer, on success and in
                // the catch block alike.
                ftpEA.FileName = "-";
                ftpEA.BytesToRead = -1;
                ftpEA.BytesRead = 0;
                if(DownloadProgress != null) { DownloadProgress(this, ftpEA); }

                return true;
            }
            catch (Exception e)
            {
                // Closes only what was opened before the failure, resets progress and keeps the
                // message for LastError.
                if (ftpStream != null) { ftpStream.Close(); }
                if (response != null) { response.Close(); }
                if (outputStream != null) { outputStream.Close(); }
                ftpEA.FileName = "-";
                ftpEA.BytesToRead = -1;
                ftpEA.BytesRead = 0;
                if (DownloadProgress != null) { DownloadProgress(this, ftpEA); }

                _lastError = e.Message;
                return false;
            }
        }

        /// <summary>
        /// ListDirectory returns one name per line; list stays null on failure and is an empty
        /// array for an empty listing.
        /// </summary>
        public bool GetFileList(out string[] list )
        {
            list = null;
            StringBuilder result = new StringBuilder();
            WebResponse response = null;
            StreamReader reader = null;

            try
            {
                FtpWebRequest reqFTP;
                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + "/"));
                reqFTP.UseBinary = true;
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                reqFTP.Method = WebRequestMethods.Ftp.ListDirectory;
                response = reqFTP.GetResponse();
                reader = new StreamReader(response.GetResponseStream());

                string line = reader.ReadLine();
                while (line != null)
                {
                    result.Append(line);
                    result.Append("\n");
                    line = reader.ReadLine();
                }

                // An empty listing has no line end to remove and gives an empty list.
                if (result.Length > 0)
                    result.Remove(result.ToString().LastIndexOf('\n'), 1);
                reader.Close();
                response.Close();
                list = (result.Length > 0) ? result.ToString().Split('\n') : new string[0];
                return true;
            }
            catch (Exception e)
            {
                if (reader != null) { reader.Close(); }
                if (response != null) { response.Close(); }
                _lastError = e.Message;
                return false;
            }
        }

        public bool getFileSize(string fileName,ref long size)
        {
            // Size stays 0 when the request fails.
            size = 0;
            try
            {
                FtpWebRequest reqFTP;

                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + "/" + fileName));
                reqFTP.Method = WebRequestMethods.Ftp.GetFileSize;
                reqFTP.UseBinary = true;
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                WebResponse response = reqFTP.GetResponse();
                
                size = response.ContentLength;
                response.Close();
                return true;
            }
            catch (Exception e)
            {
                _lastError = e.Message;
                return false;
            }
        }

    }
}
