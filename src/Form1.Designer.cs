using CloudManager.Data;
using CloudManager.Models;
using Renci.SshNet;
using System.Drawing;
using System.Windows.Forms;
using WinSCP;

namespace CloudManager
{
    partial class Form1
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Button btContenido;
        private Button btSubir;
        private Label lblArchivo;
        private TextBox txtArchivo;
        private Button btArchivoSubir;
        private TextBox txtSalida;
        private TextBox txtPuerto;
        private Label lblPuerto;
        private TextBox txtClave;
        private TextBox txtUsuario;
        private TextBox txtIP;
        private Label lblClave;
        private Label lblUsuario;
        private Label lblIP;
        private TabControl tabControl1;
        private TabPage tbpBaseDatos;
        private TabPage tbpConfiguracion;
        private ComboBox cmbServidores;
        private BindingSource bsServidor;
        private TextBox txtClaveAcceso;
        private Label lblClaveAcceso;
        private ComboBox cmbUsuarios;
        private BindingSource bsUsuario;
        public ProgressBar prbAvance;
        private CheckBox chkSobrescribir;
        private DataGridView dgvArchivos;
        private TrackBar trkCompresion;
        private Timer tmrArchivo;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            btContenido = new Button();
            btSubir = new Button();
            lblArchivo = new Label();
            txtArchivo = new TextBox();
            btArchivoSubir = new Button();
            txtSalida = new TextBox();
            txtPuerto = new TextBox();
            lblPuerto = new Label();
            txtClave = new TextBox();
            txtUsuario = new TextBox();
            txtIP = new TextBox();
            lblClave = new Label();
            lblUsuario = new Label();
            lblIP = new Label();
            tabControl1 = new TabControl();
            tbpBaseDatos = new TabPage();
            dgvArchivos = new DataGridView();
            prbAvance = new ProgressBar();
            cmbUsuarios = new ComboBox();
            bsUsuario = new BindingSource(components);
            cmbServidores = new ComboBox();
            bsServidor = new BindingSource(components);
            tbpConfiguracion = new TabPage();
            chkSobrescribir = new CheckBox();
            txtClaveAcceso = new TextBox();
            lblClaveAcceso = new Label();
            trkCompresion = new TrackBar();
            tmrArchivo = new Timer(components);
            tabControl1.SuspendLayout();
            tbpBaseDatos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvArchivos).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bsUsuario).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bsServidor).BeginInit();
            tbpConfiguracion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)trkCompresion).BeginInit();
            SuspendLayout();
            // 
            // btContenido
            // 
            btContenido.Location = new Point(571, 21);
            btContenido.Margin = new Padding(3, 2, 3, 2);
            btContenido.Name = "btContenido";
            btContenido.Size = new Size(112, 30);
            btContenido.TabIndex = 31;
            btContenido.Text = "Contenido";
            btContenido.UseVisualStyleBackColor = true;
            btContenido.Click += BtContenido_Click;
            // 
            // btSubir
            // 
            btSubir.Location = new Point(485, 21);
            btSubir.Margin = new Padding(3, 2, 3, 2);
            btSubir.Name = "btSubir";
            btSubir.Size = new Size(79, 30);
            btSubir.TabIndex = 30;
            btSubir.Text = "Subir";
            btSubir.UseVisualStyleBackColor = true;
            btSubir.Click += Subir_Click;
            // 
            // lblArchivo
            // 
            lblArchivo.AutoSize = true;
            lblArchivo.Location = new Point(24, 28);
            lblArchivo.Name = "lblArchivo";
            lblArchivo.Size = new Size(92, 17);
            lblArchivo.TabIndex = 29;
            lblArchivo.Text = "Archivo Subir";
            // 
            // txtArchivo
            // 
            txtArchivo.Location = new Point(149, 25);
            txtArchivo.Margin = new Padding(3, 2, 3, 2);
            txtArchivo.Name = "txtArchivo";
            txtArchivo.Size = new Size(247, 22);
            txtArchivo.TabIndex = 28;
            // 
            // btArchivoSubir
            // 
            btArchivoSubir.Location = new Point(403, 21);
            btArchivoSubir.Margin = new Padding(3, 2, 3, 2);
            btArchivoSubir.Name = "btArchivoSubir";
            btArchivoSubir.Size = new Size(43, 30);
            btArchivoSubir.TabIndex = 27;
            btArchivoSubir.Text = "...";
            btArchivoSubir.UseVisualStyleBackColor = true;
            btArchivoSubir.Click += BtArchivoSubir_Click;
            // 
            // txtSalida
            // 
            txtSalida.AcceptsReturn = true;
            txtSalida.AcceptsTab = true;
            txtSalida.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtSalida.Font = new Font("Courier New", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtSalida.Location = new Point(27, 156);
            txtSalida.Margin = new Padding(3, 2, 3, 2);
            txtSalida.Multiline = true;
            txtSalida.Name = "txtSalida";
            txtSalida.ScrollBars = ScrollBars.Both;
            txtSalida.Size = new Size(743, 257);
            txtSalida.TabIndex = 25;
            // 
            // txtPuerto
            // 
            txtPuerto.Location = new Point(151, 233);
            txtPuerto.Margin = new Padding(3, 2, 3, 2);
            txtPuerto.Name = "txtPuerto";
            txtPuerto.Size = new Size(65, 22);
            txtPuerto.TabIndex = 24;
            txtPuerto.Text = "6923";
            // 
            // lblPuerto
            // 
            lblPuerto.AutoSize = true;
            lblPuerto.Location = new Point(43, 233);
            lblPuerto.Name = "lblPuerto";
            lblPuerto.Size = new Size(50, 17);
            lblPuerto.TabIndex = 23;
            lblPuerto.Text = "Puerto";
            // 
            // txtClave
            // 
            txtClave.Location = new Point(151, 193);
            txtClave.Margin = new Padding(3, 2, 3, 2);
            txtClave.Name = "txtClave";
            txtClave.PasswordChar = '*';
            txtClave.Size = new Size(295, 22);
            txtClave.TabIndex = 22;
            txtClave.Text = "<password>";
            // 
            // txtUsuario
            // 
            txtUsuario.Location = new Point(151, 161);
            txtUsuario.Margin = new Padding(3, 2, 3, 2);
            txtUsuario.Name = "txtUsuario";
            txtUsuario.Size = new Size(295, 22);
            txtUsuario.TabIndex = 21;
            txtUsuario.Text = "backup-ftp";
            // 
            // txtIP
            // 
            txtIP.Location = new Point(151, 128);
            txtIP.Margin = new Padding(3, 2, 3, 2);
            txtIP.Name = "txtIP";
            txtIP.Size = new Size(295, 22);
            txtIP.TabIndex = 20;
            txtIP.Text = "203.0.113.10";
            // 
            // lblClave
            // 
            lblClave.AutoSize = true;
            lblClave.Location = new Point(43, 193);
            lblClave.Name = "lblClave";
            lblClave.Size = new Size(43, 17);
            lblClave.TabIndex = 19;
            lblClave.Text = "Clave";
            // 
            // lblUsuario
            // 
            lblUsuario.AutoSize = true;
            lblUsuario.Location = new Point(43, 161);
            lblUsuario.Name = "lblUsuario";
            lblUsuario.Size = new Size(57, 17);
            lblUsuario.TabIndex = 18;
            lblUsuario.Text = "Usuario";
            // 
            // lblIP
            // 
            lblIP.AutoSize = true;
            lblIP.Location = new Point(43, 128);
            lblIP.Name = "lblIP";
            lblIP.Size = new Size(20, 17);
            lblIP.TabIndex = 17;
            lblIP.Text = "IP";
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tbpBaseDatos);
            tabControl1.Controls.Add(tbpConfiguracion);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Location = new Point(0, 0);
            tabControl1.Margin = new Padding(3, 2, 3, 2);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(800, 450);
            tabControl1.TabIndex = 32;
            // 
            // tbpBaseDatos
            // 
            tbpBaseDatos.Controls.Add(trkCompresion);
            tbpBaseDatos.Controls.Add(dgvArchivos);
            tbpBaseDatos.Controls.Add(prbAvance);
            tbpBaseDatos.Controls.Add(cmbUsuarios);
            tbpBaseDatos.Controls.Add(cmbServidores);
            tbpBaseDatos.Controls.Add(btContenido);
            tbpBaseDatos.Controls.Add(txtSalida);
            tbpBaseDatos.Controls.Add(btArchivoSubir);
            tbpBaseDatos.Controls.Add(btSubir);
            tbpBaseDatos.Controls.Add(txtArchivo);
            tbpBaseDatos.Controls.Add(lblArchivo);
            tbpBaseDatos.Location = new Point(4, 25);
            tbpBaseDatos.Margin = new Padding(3, 2, 3, 2);
            tbpBaseDatos.Name = "tbpBaseDatos";
            tbpBaseDatos.Padding = new Padding(3, 2, 3, 2);
            tbpBaseDatos.Size = new Size(792, 421);
            tbpBaseDatos.TabIndex = 0;
            tbpBaseDatos.Text = "Bases de Datos";
            tbpBaseDatos.UseVisualStyleBackColor = true;
            // 
            // dgvArchivos
            // 
            dgvArchivos.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvArchivos.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvArchivos.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvArchivos.Location = new Point(27, 156);
            dgvArchivos.Name = "dgvArchivos";
            dgvArchivos.RowHeadersWidth = 51;
            dgvArchivos.RowTemplate.Height = 24;
            dgvArchivos.Size = new Size(724, 257);
            dgvArchivos.TabIndex = 37;
            dgvArchivos.Visible = false;
            dgvArchivos.CellContentDoubleClick += dgvArchivos_CellContentDoubleClick;
            // 
            // prbAvance
            // 
            prbAvance.Location = new Point(27, 118);
            prbAvance.Name = "prbAvance";
            prbAvance.Size = new Size(743, 23);
            prbAvance.TabIndex = 36;
            // 
            // cmbUsuarios
            // 
            cmbUsuarios.DataBindings.Add(new Binding("SelectedValue", bsUsuario, "Clave", true));
            cmbUsuarios.DataSource = bsUsuario;
            cmbUsuarios.DisplayMember = "Nombre";
            cmbUsuarios.FormattingEnabled = true;
            cmbUsuarios.Location = new Point(283, 62);
            cmbUsuarios.Margin = new Padding(3, 2, 3, 2);
            cmbUsuarios.Name = "cmbUsuarios";
            cmbUsuarios.Size = new Size(220, 24);
            cmbUsuarios.TabIndex = 34;
            cmbUsuarios.ValueMember = "Clave";
            // 
            // bsUsuario
            // 
            bsUsuario.DataSource = typeof(Usuario);
            // 
            // cmbServidores
            // 
            cmbServidores.DataBindings.Add(new Binding("SelectedValue", bsServidor, "Ip", true));
            cmbServidores.DataSource = bsServidor;
            cmbServidores.DisplayMember = "Nombre";
            cmbServidores.FormattingEnabled = true;
            cmbServidores.Location = new Point(41, 62);
            cmbServidores.Margin = new Padding(3, 2, 3, 2);
            cmbServidores.Name = "cmbServidores";
            cmbServidores.Size = new Size(220, 24);
            cmbServidores.TabIndex = 32;
            cmbServidores.ValueMember = "Ip";
            // 
            // bsServidor
            // 
            bsServidor.DataSource = typeof(Servidor);
            // 
            // tbpConfiguracion
            // 
            tbpConfiguracion.Controls.Add(chkSobrescribir);
            tbpConfiguracion.Controls.Add(txtClaveAcceso);
            tbpConfiguracion.Controls.Add(lblClaveAcceso);
            tbpConfiguracion.Controls.Add(txtPuerto);
            tbpConfiguracion.Controls.Add(lblIP);
            tbpConfiguracion.Controls.Add(lblUsuario);
            tbpConfiguracion.Controls.Add(lblClave);
            tbpConfiguracion.Controls.Add(txtIP);
            tbpConfiguracion.Controls.Add(txtUsuario);
            tbpConfiguracion.Controls.Add(txtClave);
            tbpConfiguracion.Controls.Add(lblPuerto);
            tbpConfiguracion.Location = new Point(4, 25);
            tbpConfiguracion.Margin = new Padding(3, 2, 3, 2);
            tbpConfiguracion.Name = "tbpConfiguracion";
            tbpConfiguracion.Padding = new Padding(3, 2, 3, 2);
            tbpConfiguracion.Size = new Size(792, 421);
            tbpConfiguracion.TabIndex = 1;
            tbpConfiguracion.Text = "Configuración";
            tbpConfiguracion.UseVisualStyleBackColor = true;
            // 
            // chkSobrescribir
            // 
            chkSobrescribir.AutoSize = true;
            chkSobrescribir.Checked = true;
            chkSobrescribir.CheckState = CheckState.Checked;
            chkSobrescribir.Location = new Point(165, 67);
            chkSobrescribir.Name = "chkSobrescribir";
            chkSobrescribir.Size = new Size(157, 21);
            chkSobrescribir.TabIndex = 27;
            chkSobrescribir.Text = "Sobrescribir Archivo";
            chkSobrescribir.UseVisualStyleBackColor = true;
            // 
            // txtClaveAcceso
            // 
            txtClaveAcceso.Location = new Point(165, 25);
            txtClaveAcceso.Margin = new Padding(4);
            txtClaveAcceso.Name = "txtClaveAcceso";
            txtClaveAcceso.PasswordChar = '*';
            txtClaveAcceso.ShortcutsEnabled = false;
            txtClaveAcceso.Size = new Size(280, 22);
            txtClaveAcceso.TabIndex = 26;
            txtClaveAcceso.KeyDown += TxtClaveAcceso_KeyDown;
            // 
            // lblClaveAcceso
            // 
            lblClaveAcceso.AutoSize = true;
            lblClaveAcceso.Location = new Point(47, 34);
            lblClaveAcceso.Margin = new Padding(4, 0, 4, 0);
            lblClaveAcceso.Name = "lblClaveAcceso";
            lblClaveAcceso.Size = new Size(93, 17);
            lblClaveAcceso.TabIndex = 25;
            lblClaveAcceso.Text = "Clave Acceso";
            // 
            // trkCompresion
            // 
            trkCompresion.Location = new Point(580, 56);
            trkCompresion.Maximum = 5;
            trkCompresion.Minimum = 1;
            trkCompresion.Name = "trkCompresion";
            trkCompresion.Size = new Size(180, 56);
            trkCompresion.TabIndex = 38;
            trkCompresion.Value = 5;
            // 
            // tmrArchivo
            // 
            tmrArchivo.Enabled = true;
            tmrArchivo.Tick += tmrArchivo_Tick;
            // 
            // Form1
            // 
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(800, 450);
            Controls.Add(tabControl1);
            Margin = new Padding(3, 2, 3, 2);
            Name = "Form1";
            Text = "Cloud Manager 1.0.0";
            Load += Form1_Load;
            tabControl1.ResumeLayout(false);
            tbpBaseDatos.ResumeLayout(false);
            tbpBaseDatos.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dgvArchivos).EndInit();
            ((System.ComponentModel.ISupportInitialize)bsUsuario).EndInit();
            ((System.ComponentModel.ISupportInitialize)bsServidor).EndInit();
            tbpConfiguracion.ResumeLayout(false);
            tbpConfiguracion.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)trkCompresion).EndInit();
            ResumeLayout(false);
        }
    }
}
