/*
 * Drives a live Form1 by reflection. Private fields are read by name, and protected On... methods
 * are invoked to raise control events. Uploads are checked against files in the backup folder on
 * local disk. xUnit builds a new instance per test, so each test gets its own shown form, temp
 * folder and random name prefix, which Dispose uses for cleanup. Modal message boxes are closed by
 * ConDialogos, which also collects their text so tests can assert on the exact messages shown.
 */
using CloudManager.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace CloudManager.Tests
{
    // Form1 contra PostgreSQL y el servidor de respaldo locales que inicia servicios.sh
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// Tests read this folder straight off the local disk to see what uploads wrote, which
        /// works because txtIP points the form at 127.0.0.1.
        /// </summary>
        private const string Respaldo = "/home/backup-ftp/";
        private const BindingFlags Privado = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        private readonly Form1 form = new Form1();
        private readonly string local = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        /// <summary>
        /// 'p' plus 32 hex digits, unique per instance, so the wildcard cleanup in Dispose cannot
        /// catch another test's files.
        /// </summary>
        private readonly string nombre = "p" + Guid.NewGuid().ToString("N");

        public Form1Tests()
        {
            Directory.CreateDirectory(local);
            // Showing the form raises its Load event and creates the control handles before any
            // test touches the controls.
            form.Show();
            Campo<TextBox>("txtIP").Text = "127.0.0.1";
            Campo<TextBox>("txtClave").Text = "Respaldo2026";
        }

        public void Dispose()
        {
            form.Dispose();
            Directory.Delete(local, true);
            // Cleans both places a test can leave files: the backup folder, and the working
            // directory where DownloadSFTP writes its copy; the pattern covers every extension
            // used.
            foreach (var archivo in Directory.GetFiles(Respaldo, nombre + "*").Concat(Directory.GetFiles(".", nombre + "*")))
                File.Delete(archivo);
        }

        private T Campo<T>(string campo)
        {
            return (T)typeof(Form1).GetField(campo, Privado).GetValue(form);
        }

        private void Invocar(object objeto, string metodo, EventArgs e)
        {
            // The lookup is on the runtime type, so protected members inherited from Control, such
            // as OnKeyDown, are found; calling one raises the control's event and runs any handler
            // the form attached.
            objeto.GetType().GetMethod(metodo, Privado).Invoke(objeto, new object[] { e });
        }

        // Corre la acción y responde sus diálogos modales: el último botón de cada mensaje, o lo que haga "responder"
        private List<string> ConDialogos(Action accion, Action<Form> responder = null)
        {
            var mensajes = new List<string>();
            // A WinForms timer ticks on the UI thread, so it can fire only while something inside
            // accion, such as a modal dialog, pumps messages; the using block stops it once accion
            // returns.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    // The forms are copied to a list first because closing a dialog changes
                    // Application.OpenForms mid-loop.
                    foreach (Form dialogo in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                    {
                        // Message boxes are recognised by a private msgbox_text field; any other
                        // form, such as a file dialog, goes to responder, which the caller must
                        // then supply.
                        var texto = dialogo.GetType().GetField("msgbox_text", Privado);
                        if (texto == null)
                        {
                            responder(dialogo);
                            continue;
                        }
                        mensajes.Add((string)texto.GetValue(dialogo));
                        // The last button is what SubirRevisaArchivoYSobrescritura relies on to
                        // answer its question with No.
                        dialogo.Controls.OfType<Button>().Last().PerformClick();
                    }
                };
                timer.Start();
                accion();
            }
            return mensajes;
        }

        private byte[] CrearArchivo(string archivo)
        {
            // 300 × 1024 = 307,200 random bytes, which the server listing shows as 300K.
            var datos = new byte[300 * 1024];
            new Random().NextBytes(datos);
            File.WriteAllBytes(Path.Combine(local, archivo), datos);
            return datos;
        }

        private List<string> Subir(string archivo)
        {
            Campo<TextBox>("txtArchivo").Text = archivo;
            return ConDialogos(Campo<Button>("btSubir").PerformClick);
        }

        [Fact]
        public void ListaLosServidoresDeLaTabla()
        {
            var servidores = (List<Servidor>)Campo<ComboBox>("cmbServidores").DataSource;
            Assert.Contains(servidores, s => s.Nombre == "Respaldo local" && s.Ip == "127.0.0.1");
            // Depends on the seeded Servidor table holding exactly three rows.
            Assert.Equal(3, servidores.Count);
        }

        [Theory]
        [InlineData("2", new[] { 1, 2 })]
        [InlineData("x", new int[0])]
        public void ClaveAccesoListaUsuariosHastaSuNivel(string clave, int[] niveles)
        {
            var txtClaveAcceso = Campo<TextBox>("txtClaveAcceso");
            txtClaveAcceso.Text = clave;
            Invocar(txtClaveAcceso, "OnKeyDown", new KeyEventArgs(Keys.Return));

            var usuarios = (List<Usuario>)Campo<ComboBox>("cmbUsuarios").DataSource;
            // Levels are sorted because the combo's order is not under test; for "x" the
            // DataSource must still be an empty list.
            Assert.Equal(niveles, usuarios.Select(u => u.NivelId).OrderBy(n => n));
        }

        [Fact]
        public void ElegirArchivoLlenaElCampo()
        {
            string archivo = Path.Combine(local, "base.bak");
            CrearArchivo("base.bak");

            // The file dialog is a managed form here: its file-name box is the first
            // DropDown-style combo and its Open button is found by its English caption.
            ConDialogos(Campo<Button>("btArchivoSubir").PerformClick, dialogo =>
            {
                dialogo.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = archivo;
                dialogo.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            });

            Assert.Equal(archivo, Campo<TextBox>("txtArchivo").Text);
        }

        [Fact]
        public void Subir7zLoDescomprimeEnElServidor()
        {
            var datos = CrearArchivo(nombre + ".txt");
            // 7zr's a command packs the .txt into a new .7z in the temp folder; WaitForExit
            // ensures the archive is complete before uploading.
            Process.Start(new ProcessStartInfo("7zr", "a " + nombre + ".7z " + nombre + ".txt") { WorkingDirectory = local, UseShellExecute = false }).WaitForExit();

            Assert.Equal(new[] { "Archivo subido" }, Subir(Path.Combine(local, nombre + ".7z")));
            Assert.True(File.Exists(Respaldo + nombre + ".7z"));
            // The .txt appearing with identical bytes shows the server extracted the archive.
            Assert.Equal(datos, File.ReadAllBytes(Respaldo + nombre + ".txt"));
        }

        [Fact]
        public void SubirBakLoComprimeSubeYDescomprime()
        {
            var datos = CrearArchivo(nombre + ".bak");

            Assert.Equal(new[] { "Archivo subido" }, Subir(Path.Combine(local, nombre + ".bak")));
            // A .bak is not sent as is: a .7z of the same name reaches the server, and the
            // extracted .bak must match the original bytes.
            Assert.True(File.Exists(Respaldo + nombre + ".7z"));
            Assert.Equal(datos, File.ReadAllBytes(Respaldo + nombre + ".bak"));
            Assert.Contains("subido", Campo<TextBox>("txtSalida").Text);
        }

        [Fact]
        public void SubirRevisaArchivoYSobrescritura()
        {
            Assert.Equal(new[] { "Ingrese archivo" }, Subir(""));
            string falta = Path.Combine(local, "falta.7z");
            Assert.Equal(new[] { "No existe Archivo: " + falta }, Subir(falta));

            // el archivo del servidor es de root y no se puede sobrescribir: se muestra el error, no "Archivo subido"
            CrearArchivo(nombre + ".7z");
            File.WriteAllText(Respaldo + nombre + ".7z", "anterior");
            Assert.Equal(new[] { "Failure" }, Subir(Path.Combine(local, nombre + ".7z")));

            // el archivo ya está en el servidor y no se sobrescribe: se responde "No"
            Campo<CheckBox>("chkSobrescribir").Checked = false;
            // The earlier uploads asked nothing, so the checkbox starts checked; unchecked, the
            // form asks first and the automatic No leaves the server copy untouched.
            Assert.Equal(new[] { "Desea sobreescribir archivo?" }, Subir(Path.Combine(local, nombre + ".7z")));
            Assert.Equal("anterior", File.ReadAllText(Respaldo + nombre + ".7z"));
        }

        [Fact]
        public void ElTimerMuestraElAvanceDeLaSubida()
        {
            var progreso = typeof(Form1).GetField("_progreso", Privado);
            // _progreso is static, so it is reset first; ending at exactly 1.0 shows the last
            // progress report came after the final chunk.
            progreso.SetValue(null, 0.0);
            CrearArchivo(nombre + ".7z");
            Subir(Path.Combine(local, nombre + ".7z"));
            Assert.Equal(1.0, progreso.GetValue(null));

            var prbAvance = form.prbAvance;
            prbAvance.Value = 0;
            var limite = DateTime.Now.AddSeconds(5);
            // Pumps messages for up to five seconds so the form's timer can copy the progress into
            // the bar, where 1.0 becomes 100.
            while (prbAvance.Value == 0 && DateTime.Now < limite)
                Application.DoEvents();
            Assert.Equal(100, prbAvance.Value);
        }

        // Sube un archivo, pulsa "Contenido" y devuelve la fila de ese archivo en dgvArchivos
        private DataRow FilaDelContenido()
        {
            CrearArchivo(nombre + ".dat");
            form.FileUploadSFTP(Path.Combine(local, nombre + ".dat"));
            ConDialogos(Campo<Button>("btContenido").PerformClick);
            var tabla = (DataTable)Campo<DataGridView>("dgvArchivos").DataSource;
            // Single fails when the file is missing and when it is listed twice.
            return tabla.Rows.Cast<DataRow>().Single(r => (string)r["Archivo"] == nombre + ".dat");
        }

        [Fact]
        public void ContenidoListaLosArchivosDelServidor()
        {
            var fila = FilaDelContenido();

            // 307,200 bytes divided by 1024 gives the 300K shown.
            Assert.Equal("300K", fila["Size"]);
            // The date column starts with the invariant English month abbreviation, expected to be
            // the current one since the file was just uploaded.
            Assert.Equal(DateTime.Now.ToString("MMM", System.Globalization.CultureInfo.InvariantCulture), ((string)fila["Fecha"]).Split(' ')[0]);
            Assert.StartsWith("1: ", Campo<TextBox>("txtSalida").Text);
            Assert.False(File.Exists(Respaldo + "contenidoDir.txt"));
            Assert.False(File.Exists("contenidoDir.txt"));
        }

        [Fact]
        public void DobleClicMuestraElValorDeLaCelda()
        {
            var fila = FilaDelContenido();
            var dgvArchivos = Campo<DataGridView>("dgvArchivos");

            // Column 2 holds the file name; the row index comes from the DataTable, so grid and
            // table order must match.
            var mensajes = ConDialogos(() => Invocar(dgvArchivos, "OnCellContentDoubleClick", new DataGridViewCellEventArgs(2, fila.Table.Rows.IndexOf(fila))));
            Assert.Equal(new[] { nombre + ".dat" }, mensajes);

            // doble clic en un encabezado no hace nada (Mono no lo avisa: se llama al manejador, como lo hace Windows);
            // en la fila nueva (celda vacía) muestra un mensaje vacío
            var manejador = typeof(Form1).GetMethod("dgvArchivos_CellContentDoubleClick", Privado);
            Assert.Empty(ConDialogos(() => manejador.Invoke(form, new object[] { dgvArchivos, new DataGridViewCellEventArgs(2, -1) })));
            // NewRowIndex is the grid's blank row for new entries, whose empty cell gives an empty
            // message.
            Assert.Equal(new[] { "" }, ConDialogos(() => Invocar(dgvArchivos, "OnCellContentDoubleClick", new DataGridViewCellEventArgs(2, dgvArchivos.NewRowIndex))));
        }

        [Fact]
        public void FileUploadSFTPSubeAlDirectorioDelUsuario()
        {
            var datos = CrearArchivo(nombre + ".dat");

            Assert.True(form.FileUploadSFTP(Path.Combine(local, nombre + ".dat")));
            Assert.Equal(datos, File.ReadAllBytes(Respaldo + nombre + ".dat"));
            Assert.StartsWith("Archivo Subido en", Campo<TextBox>("txtSalida").Text);

            // un archivo de root en el servidor no se puede sobrescribir: falla y muestra el error
            File.Delete(Respaldo + nombre + ".dat");
            // Deleting before rewriting makes the test process the new owner; writing over the
            // uploaded file would have kept its owner.
            File.WriteAllText(Respaldo + nombre + ".dat", "anterior");
            Assert.False(form.FileUploadSFTP(Path.Combine(local, nombre + ".dat")));
            Assert.Equal("Permission denied", Campo<TextBox>("txtSalida").Text);
        }

        [Fact]
        public void DownloadSFTPGuardaElArchivoDelServidor()
        {
            var datos = CrearArchivo(nombre + ".dat");
            File.Copy(Path.Combine(local, nombre + ".dat"), Respaldo + nombre + ".dat");

            Assert.True(form.DownloadSFTP(nombre + ".dat"));
            // DownloadSFTP saves under the bare name in the working directory, which Dispose
            // cleans.
            Assert.Equal(datos, File.ReadAllBytes(nombre + ".dat"));
        }
    }
}
