/*
 * Uploads a local backup file to a remote server over SFTP, lists the server's files, and runs
 * shell commands there over SSH, all driven by form controls. Subir_Click drives the upload: it
 * checks whether the file already exists remotely, compresses .bak files locally with 7zr.exe,
 * uploads through a WinSCP session, and then extracts the archive on the server with 7z. Host,
 * user, password and port are read from the configuration text boxes on every call, so each SSH or
 * SFTP operation opens its own connection. WinSCP progress reaches the progress bar through the
 * static _progreso field, which the timer polls.
 */
using CloudManager.Data;
using CloudManager.Models;
using Renci.SshNet;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WinSCP;
using Session = WinSCP.Session;

namespace CloudManager
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Access level taken from the access-key box; it filters which users
        /// TxtClaveAcceso_KeyDown loads into the user combo.
        /// </summary>
        private int iNivel;

        /// <summary>
        /// Static because the WinSCP progress handler is static; shared with tmrArchivo_Tick, which
        /// reads _progreso as a 0..1 fraction.
        /// </summary>
        static string _lastFileName;
        private static double _progreso;

        public Form1()
        {
            InitializeComponent();
        }

        // Ejecuta comando linux
        private int Ejecutar(string comando)
        {
            // Runs one remote command on a fresh SSH connection and returns its exit status, or -1
            // when Execute throws (the message is appended to txtSalida). Connect sits outside the
            // try, so a connection failure propagates to the caller.
            string ip = txtIP.Text;
            string usuario = txtUsuario.Text;
            string clave = txtClave.Text;
            int puerto = int.Parse(txtPuerto.Text);
            int iRespuesta = -1;

            var conn = new SshClient(ip, puerto, usuario, clave);
            conn.Connect();

            using (var cmd = conn.CreateCommand(comando))
            {
                try
                {
                    cmd.Execute();
                }
                catch (Exception ex)
                {
                    txtSalida.Text += "\r\n" + ex.Message;
                    conn.Dispose();
                    return -1;
                }

                // Exit status is read after Execute; Subir_Click relies on 0 meaning the listed
                // file exists.
                iRespuesta = cmd.ExitStatus;
            }

            conn.Disconnect();
            conn.Dispose();

            return iRespuesta;
        }

        // Entrecomilla un valor para el shell remoto
        private static string ComillasShell(string valor)
        {
            // Wraps the value in single quotes and turns each embedded quote into '\'' so the
            // shell sees one literal argument; for example O'Neil becomes 'O'\''Neil', and null
            // becomes ''.
            return "'" + (valor ?? "").Replace("'", "'\\''") + "'";
        }

        private void BtArchivoSubir_Click(object sender, EventArgs e)
        {
            // Only the chosen path is stored; Subir_Click validates it later.
            var dialog = new OpenFileDialog
            {
                DefaultExt = "7z",
                Filter = "Respaldos (*.bak)|*.bak|archivo comprimido (*.7z)|*.7z"
            };

            dialog.ShowDialog();
            txtArchivo.Text = dialog.FileName;
        }

        private void ActualizaProgreso(int valor)
        {
            // PerformStep advances from the value just set by the bar's Step, clamped at Maximum,
            // so the bar ends a little past valor.
            prbAvance.Value = valor;
            prbAvance.PerformStep();
            prbAvance.Invalidate();

            prbAvance.Value = valor;
            prbAvance.PerformStep();
            prbAvance.Invalidate();
        }

        private void Subir_Click(object sender, EventArgs e)
        {
            DateTime dtIni = DateTime.Now;

            dgvArchivos.Visible = false;
            txtSalida.Visible = true;

            prbAvance.Value = 0;
            txtSalida.Text = "";

            // An empty or missing path stops before any remote work, leaving the bar at 0.
            if (txtArchivo.Text.Length == 0)
            {
                MessageBox.Show("Ingrese archivo");
                return;
            }

            string AUploadFile = txtArchivo.Text.Trim();

            if (File.Exists(AUploadFile) == false)
            {
                MessageBox.Show("No existe Archivo: " + AUploadFile);
                return;
            }

            ActualizaProgreso(2);

            string destino = Path.GetFileName(AUploadFile);

            // ls exits with 0 only when the name exists in the remote default directory; the
            // prompt appears only when overwriting is unchecked.
            int iResp = Ejecutar("ls " + ComillasShell(destino));
            ActualizaProgreso(4);

            if (iResp == 0 && !chkSobrescribir.Checked)
            {
                if (MessageBox.Show("Desea sobreescribir archivo?", "Confirmar", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return;
            }

            ActualizaProgreso(6);

            string uploadFile = txtArchivo.Text.Trim();
            if (uploadFile.ToLower().EndsWith(".bak"))
            {
                // Two trailing spaces mark the extension so Replace(".bak  ", ".7z") changes only
                // the final one; e.g. "Data.BAK" becomes "data.bak  " and then "data.7z".
                // Comprimir applies the same replace, so both agree on the archive name.
                destino += "  ";

                Comprimir(uploadFile, destino);
                // The archive name is relative, so the local .7z lands in the current working
                // directory and is uploaded from there under the same name.
                uploadFile = destino.ToLower().Replace(".bak  ", ".7z");
                destino = uploadFile;

                TiempoTranscurrido(dtIni);
            }

            ActualizaProgreso(10);
            bool bSubido = UploadFile(uploadFile, destino);

            TiempoTranscurrido(dtIni);

            ActualizaProgreso(90);

            // Only a successful upload of a .7z is extracted remotely; -Y answers yes to overwrite
            // prompts.
            if (bSubido && destino.EndsWith("7z"))
            {
                txtSalida.Text += "Descomprimiendo ...\r\n";
                string comando = "7z x " + ComillasShell(destino) + " -Y";
                Ejecutar(comando);
                TiempoTranscurrido(dtIni);
            }

            ActualizaProgreso(100);
            if (bSubido)
                MessageBox.Show("Archivo subido");
        }

        private void TiempoTranscurrido(DateTime dtIni)
        {
            TimeSpan tiempoTranscurrido = DateTime.Now.Subtract(dtIni);
            // Whole minutes, then the remaining whole seconds, without zero padding: 125.7 s gives
            // 2 minutes and 125.7 - 120 = 5.7, shown as "2:5".
            txtSalida.Text += string.Format("Tiempo: {0}:{1} mm:ss\r\n", (int)tiempoTranscurrido.TotalMinutes, (int)(tiempoTranscurrido.TotalSeconds - ((int)tiempoTranscurrido.TotalMinutes * 60)));

            // Update and Refresh repaint the box right away, because the upload runs on the UI
            // thread and would otherwise delay the redraw.
            txtSalida.Update();
            txtSalida.Refresh();
        }

        // sube archivo
        public bool FileUploadSFTP(string uploadFile)
        {
            DateTime dtIni = DateTime.Now;
       
            string ip = txtIP.Text;
            int puerto = int.Parse(txtPuerto.Text);
            string usuario = txtUsuario.Text;
            string clave = txtClave.Text;

            // Uploads under the bare file name into the SFTP default directory, unlike UploadFile,
            // which targets a fixed folder.
            using (var client = new SftpClient(ip, puerto, usuario, clave))
            {
                client.Connect();

                if (client.IsConnected)
                {
                    txtSalida.Text = "Subiendo archivo: " + uploadFile;

                    try
                    {
                        using (var fileStream = new FileStream(uploadFile, FileMode.Open))
                        {
                            client.BufferSize = 4 * 1024; // bypass Payload error large files
                            client.UploadFile(fileStream, Path.GetFileName(uploadFile));

                        }
                    }
                    catch (Exception ex)
                    {
                        // The inner exception, when present, replaces the outer message in the
                        // output box.
                        if (ex.InnerException == null)
                            txtSalida.Text = ex.Message;
                        else
                            txtSalida.Text = ex.InnerException.Message;
                        return false;
                    }
                }
                else
                {
                    txtSalida.Text = "No puedo conectar";
                    return false;
                }
            }

            TimeSpan tiempoTranscurrido = DateTime.Now.Subtract(dtIni);

            txtSalida.Text = string.Format("Archivo Subido en {0}:{1} min:seg ", (int)tiempoTranscurrido.TotalMinutes, (int)tiempoTranscurrido.TotalSeconds - (int)tiempoTranscurrido.TotalMinutes * 60);

            return true;
        }

        // Descarga Archivo
        public bool DownloadSFTP(string archivo)
        {
            string ip = txtIP.Text;
            int puerto = int.Parse(txtPuerto.Text);
            string usuario = txtUsuario.Text;
            string clave = txtClave.Text;

            using (var client = new SftpClient(ip, puerto, usuario, clave))
            {
                client.Connect();

                if (client.IsConnected)
                {
                    // The local file is created in the working directory with the same name as the
                    // remote one, which BtContenido_Click then reads and deletes.
                    using (Stream fileStream = File.Create(archivo))
                    {
                        client.DownloadFile("/home/backup-ftp/" + archivo, fileStream);
                    }
                }
                else
                {
                    txtSalida.Text = "No puedo conectar";
                    return false;
                }
            }

            txtSalida.Text = ("Archivo Descargado");

            return true;
        }

        // Listado de contenidos
        private void BtContenido_Click(object sender, EventArgs e)
        {
            // Lists the remote directory by having ls write into a file on the server (-I keeps
            // that file out of its own listing), downloading it, parsing it into a grid, and
            // removing both copies.
            dgvArchivos.Visible = true;
            txtSalida.Visible = false;

            DataTable dt = new DataTable("Archivos");
            dt.Columns.Add("Size", typeof(string));
            dt.Columns.Add("Fecha", typeof(string));
            dt.Columns.Add("Archivo", typeof(string));

            string archivo = "contenidoDir.txt";
            Ejecutar("ls -lgGh -I " + archivo + " > " + archivo);
            DownloadSFTP(archivo);

            string archTexto = File.ReadAllText(archivo);
            File.Delete(archivo);

            string[] Lineas = archTexto.Split('\n');
            int i = 1;
            archTexto = "";
            foreach (var item in Lineas)
            {
                // Shorter lines, including the empty piece after the final newline, are skipped;
                // the first 13 characters of the rest are dropped before parsing.
                if (item.Length >= 13)
                {
                    string linea = item.Substring(13);
                    archTexto += string.Format("{0}: {1}\r\n", i++, linea);

                    // Repeated double-space replacement collapses runs of padding spaces to one,
                    // so Split with a limit of 5 puts size, month, day, time and the rest in
                    // order; e.g. "1.2G Jan 5 10:00 my file.bak" yields Size "1.2G", Fecha "Jan 5
                    // 10:00" and Archivo "my file.bak", keeping spaces inside the name.
                    linea = linea.Trim().Replace("  ", " ");
                    linea = linea.Replace("  ", " ");
                    linea = linea.Replace("  ", " ");
                    linea = linea.Replace("  ", " ");
                    string[] Datos = linea.Split(new[] { ' ' }, 5);
                    dt.Rows.Add(new Object[] { Datos[0], Datos[1] + " " + Datos[2] + " " + Datos[3], Datos[4] });
                }
            }

            Ejecutar("rm " + archivo);

            dgvArchivos.DataSource = dt;

            txtSalida.Text = archTexto;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Listado de Servidores
            using (CloudMDbContext db = new CloudMDbContext())
            {
                // The list is materialized before the context is disposed, and it replaces the
                // designer's BindingSource as the combo's data source.
                List<Servidor> lstServidores = db.Servidor.ToList();

                cmbServidores.DataSource = lstServidores;
            }
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            Servidor servidor = (Servidor)cmbServidores.SelectedItem;
        }

        private void TxtClaveAcceso_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter applies the key; keys "1" to "4" map to their level and anything else to
            // 0.
            if (e.KeyData != Keys.Return)
                return;

            string sClave = txtClaveAcceso.Text;

            switch (sClave)
            {
                case "1":
                    iNivel = 1;
                    break;
                case "2":
                    iNivel = 2;
                    break;
                case "3":
                    iNivel = 3;
                    break;
                case "4":
                    iNivel = 4;
                    break;
                default:
                    iNivel = 0;
                    break;
            }

            using (CloudMDbContext db = new CloudMDbContext())
            {
                // Loads users whose NivelId is at most the chosen level, so level 4 shows the most
                // users.
                List<Usuario> lstUsuario = db.Usuario.Where(it => it.NivelId <= iNivel).ToList();
                cmbUsuarios.DataSource = lstUsuario;
            }
        }

        private bool UploadFile(string origen, string archivo)
        {
            try
            {
                DateTime dtIni = DateTime.Now;

                // Setup session options
                SessionOptions sessionOptions = new SessionOptions
                {
                    Protocol = Protocol.Sftp,
                    HostName = txtIP.Text,
                    UserName = txtUsuario.Text,
                    Password = txtClave.Text,
                    PortNumber = int.Parse(txtPuerto.Text),
                    GiveUpSecurityAndAcceptAnySshHostKey = true
                };

                using (Session session = new Session())
                {
                    // The handler is attached before Open so that progress for the whole transfer
                    // is reported.
                    session.FileTransferProgress += SessionFileTransferProgress;

                    // Connect
                    session.Open(sessionOptions);

                    // Upload files
                    TransferOptions transferOptions = new TransferOptions();
                    transferOptions.TransferMode = TransferMode.Binary;
                    // The last argument false keeps the local source file; the remote path is a
                    // fixed folder plus the given name.
                    TransferOperationResult transferResult = session.PutFiles(origen, "/home/backup-ftp/" + archivo, false, transferOptions);

                    // Check throws when any transfer failed, which sends control to the catch and
                    // returns false.
                    transferResult.Check();

                    foreach (TransferEventArgs transfer in transferResult.Transfers)
                    {
                        txtSalida.Text += "Archivo: " + transfer.FileName + " subido\r\n";
                    }
                }

                TimeSpan tiempoTranscurrido = DateTime.Now.Subtract(dtIni);
                txtSalida.Text += string.Format("Subido en: {0}:{1} mm:ss\r\n", (int)tiempoTranscurrido.TotalMinutes, (int)(tiempoTranscurrido.TotalSeconds - ((int)tiempoTranscurrido.TotalMinutes * 60)));
                return true;

            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
                return false;
            }
        }

        private void Comprimir(string origen, string archivo)
        {
            // Maps the trackbar (1 to 5) to 7z levels 1, 2, 3, 5 and 9, so the default value 5
            // gives -mx=9.
            string archivoDest = archivo.ToLower().Replace(".bak  ", ".7z");

            int iCompNivel = trkCompresion.Value;

            switch (trkCompresion.Value)
            {
                case 5:
                    iCompNivel = 9; break;
                case 4:
                    iCompNivel = 5; break;
                case 3:
                    iCompNivel = 3; break;
                case 2:
                    iCompNivel = 2; break;
                case 1:
                    iCompNivel = 1; break;
            }

            string argumentos = String.Format("a -t7z -m0=LZMA2:d64k:fb32 -ms=8m -mmt=30 -mx={0} \"{1}\" \"{2}\"", iCompNivel, archivoDest, origen);

            var proceso = new Process
            {
                StartInfo =
                {
                    FileName = "7zr.exe",
                    Arguments = argumentos,
                    WindowStyle = ProcessWindowStyle.Hidden
                }
            };
            proceso.Start();
            // Blocks the UI thread until 7zr.exe exits, so the archive is complete before
            // UploadFile reads it.
            proceso.WaitForExit();
            proceso.Dispose();
        }

        private static void SessionFileTransferProgress(object sender, FileTransferProgressEventArgs e)
        {
            if ((_lastFileName != null) && (_lastFileName != e.FileName))
            {
                // A blank console line separates progress output whenever WinSCP reports a
                // different file.
                Console.WriteLine();
            }

            // Stores the current file's fraction for the timer, which turns 0.42 into 42 on the
            // bar.
            _progreso = e.FileProgress;
            Console.WriteLine("\r\n{0} ({1})", e.FileName, _progreso);

            _lastFileName = e.FileName;
        }

        private void tmrArchivo_Tick(object sender, EventArgs e)
        {
            // Zero means no transfer progress has been reported, so the bar keeps values set by
            // ActualizaProgreso.
            if (_progreso == 0)
                return;

            prbAvance.Value = (int)(_progreso * 100);
        }

        private void dgvArchivos_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report index -1 and are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;

            MessageBox.Show(Convert.ToString(dgvArchivos[e.ColumnIndex,e.RowIndex].Value));
        }
    }
}
