// Stand-in for WinSCP's .NET assembly (WinSCPnet.dll), which NuGet does not serve here and which drives
// the Windows program WinSCP.exe. Only the members that CloudManager calls; the transfer is real, handed
// on to SSH.NET's SftpClient.
using Renci.SshNet;
using System;
using System.Collections.Generic;
using System.IO;

namespace WinSCP
{
    public enum Protocol { Sftp }

    public enum TransferMode { Binary }

    public class SessionOptions
    {
        public Protocol Protocol { get; set; }
        public string HostName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public int PortNumber { get; set; }
        // SSH.NET accepts any host key unless told otherwise
        public bool GiveUpSecurityAndAcceptAnySshHostKey { get; set; }
    }

    public class TransferOptions
    {
        public TransferMode TransferMode { get; set; }
    }

    public class TransferEventArgs : EventArgs
    {
        public string FileName { get; set; }
    }

    public class FileTransferProgressEventArgs : EventArgs
    {
        public string FileName { get; set; }
        public double FileProgress { get; set; }
    }

    public class TransferOperationResult
    {
        public List<TransferEventArgs> Transfers { get; } = new List<TransferEventArgs>();
        internal Exception Error { get; set; }

        public void Check()
        {
            // Throws a plain Exception carrying the failure's message, where WinSCP throws the
            // recorded failure itself.
            if (Error != null)
                throw new Exception(Error.Message, Error);
        }
    }

    public class Session : IDisposable
    {
        private SftpClient cliente;

        public event EventHandler<FileTransferProgressEventArgs> FileTransferProgress;

        public void Open(SessionOptions opciones)
        {
            // Port 0 reaches SSH.NET unchanged here, whereas WinSCP reads 0 as the protocol's
            // default port.
            cliente = new SftpClient(opciones.HostName, opciones.PortNumber, opciones.UserName, opciones.Password);
            cliente.Connect();
        }

        public TransferOperationResult PutFiles(string localPath, string remotePath, bool remove, TransferOptions options)
        {
            var resultado = new TransferOperationResult();
            try
            {
                // remotePath is opened as the target file itself, while WinSCP reads a remote path
                // ending in a slash as a directory and keeps the local name.
                using (var local = File.OpenRead(localPath))
                using (var remoto = cliente.Create(remotePath))
                {
                    var buffer = new byte[64 * 1024];
                    int leidos;
                    while ((leidos = local.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        remoto.Write(buffer, 0, leidos);
                        FileTransferProgress?.Invoke(this, new FileTransferProgressEventArgs { FileName = localPath, FileProgress = (double)local.Position / local.Length });
                    }
                }
                if (remove)
                    File.Delete(localPath);
                resultado.Transfers.Add(new TransferEventArgs { FileName = localPath });
            }
            catch (Exception ex)
            {
                resultado.Error = ex;
            }
            return resultado;
        }

        public void Dispose()
        {
            cliente?.Dispose();
        }
    }
}
