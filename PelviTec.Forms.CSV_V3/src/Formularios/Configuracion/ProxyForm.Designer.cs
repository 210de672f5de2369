namespace PelviTec.Forms.CSV_V3.Formularios.Configuracion
{
    partial class ProxyForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            panel1 = new System.Windows.Forms.Panel();
            groupBox1 = new System.Windows.Forms.GroupBox();
            groupBox2 = new System.Windows.Forms.GroupBox();
            listBoxSinNumero = new System.Windows.Forms.ListBox();
            label2 = new System.Windows.Forms.Label();
            listBoxConNumero = new System.Windows.Forms.ListBox();
            label9 = new System.Windows.Forms.Label();
            rbConNumero = new System.Windows.Forms.RadioButton();
            rbSinNumero = new System.Windows.Forms.RadioButton();
            groupBox4 = new System.Windows.Forms.GroupBox();
            label1 = new System.Windows.Forms.Label();
            cbActivarProxy = new Guna.UI.WinForms.GunaCheckBox();
            label5 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            gbHostPuerto = new System.Windows.Forms.GroupBox();
            txtPuerto = new System.Windows.Forms.TextBox();
            txtHost = new System.Windows.Forms.TextBox();
            label7 = new System.Windows.Forms.Label();
            panel1.SuspendLayout();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox4.SuspendLayout();
            gbHostPuerto.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.Color.White;
            panel1.Controls.Add(groupBox1);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(585, 528);
            panel1.TabIndex = 0;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(groupBox2);
            groupBox1.Controls.Add(groupBox4);
            groupBox1.Location = new System.Drawing.Point(3, 3);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(565, 460);
            groupBox1.TabIndex = 134;
            groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(listBoxSinNumero);
            groupBox2.Controls.Add(label2);
            groupBox2.Controls.Add(listBoxConNumero);
            groupBox2.Controls.Add(label9);
            groupBox2.Controls.Add(rbConNumero);
            groupBox2.Controls.Add(rbSinNumero);
            groupBox2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            groupBox2.Font = new System.Drawing.Font("Calibri", 11F);
            groupBox2.Location = new System.Drawing.Point(7, 220);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(551, 210);
            groupBox2.TabIndex = 15;
            groupBox2.TabStop = false;
            groupBox2.Text = "Carpetas Meses";
            // 
            // listBoxSinNumero
            // 
            listBoxSinNumero.Anchor = System.Windows.Forms.AnchorStyles.None;
            listBoxSinNumero.Font = new System.Drawing.Font("Calibri", 10F);
            listBoxSinNumero.FormattingEnabled = true;
            listBoxSinNumero.ItemHeight = 15;
            listBoxSinNumero.Items.AddRange(new object[] { "  enero", "  febrero", "  marzo", "  abril" });
            listBoxSinNumero.Location = new System.Drawing.Point(356, 111);
            listBoxSinNumero.Name = "listBoxSinNumero";
            listBoxSinNumero.Size = new System.Drawing.Size(131, 64);
            listBoxSinNumero.TabIndex = 3;
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(41, 39);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(471, 29);
            label2.TabIndex = 134;
            label2.Text = "Opción para seleccionar el formato de nombrar las carpetas de los meses";
            // 
            // listBoxConNumero
            // 
            listBoxConNumero.Anchor = System.Windows.Forms.AnchorStyles.None;
            listBoxConNumero.Font = new System.Drawing.Font("Calibri", 10F);
            listBoxConNumero.FormattingEnabled = true;
            listBoxConNumero.ItemHeight = 15;
            listBoxConNumero.Items.AddRange(new object[] { "  01. Enero", "  02. Febrero", "  03. Marzo", "  04. Abril" });
            listBoxConNumero.Location = new System.Drawing.Point(62, 111);
            listBoxConNumero.Name = "listBoxConNumero";
            listBoxConNumero.Size = new System.Drawing.Size(131, 64);
            listBoxConNumero.TabIndex = 2;
            // 
            // label9
            // 
            label9.Anchor = System.Windows.Forms.AnchorStyles.None;
            label9.AutoSize = true;
            label9.Font = new System.Drawing.Font("Calibri", 11F);
            label9.Location = new System.Drawing.Point(37, 109);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(0, 18);
            label9.TabIndex = 129;
            // 
            // rbConNumero
            // 
            rbConNumero.AutoSize = true;
            rbConNumero.Location = new System.Drawing.Point(62, 83);
            rbConNumero.Name = "rbConNumero";
            rbConNumero.Size = new System.Drawing.Size(102, 22);
            rbConNumero.TabIndex = 1;
            rbConNumero.Text = "Con número";
            rbConNumero.UseVisualStyleBackColor = true;
            rbConNumero.CheckedChanged += rbConNumero_CheckedChanged;
            // 
            // rbSinNumero
            // 
            rbSinNumero.AutoSize = true;
            rbSinNumero.Checked = true;
            rbSinNumero.Location = new System.Drawing.Point(356, 83);
            rbSinNumero.Name = "rbSinNumero";
            rbSinNumero.Size = new System.Drawing.Size(97, 22);
            rbSinNumero.TabIndex = 0;
            rbSinNumero.TabStop = true;
            rbSinNumero.Text = "Sin número";
            rbSinNumero.UseVisualStyleBackColor = true;
            rbSinNumero.CheckedChanged += rbSinNumero_CheckedChanged;
            // 
            // groupBox4
            // 
            groupBox4.Controls.Add(label1);
            groupBox4.Controls.Add(cbActivarProxy);
            groupBox4.Controls.Add(label5);
            groupBox4.Controls.Add(label4);
            groupBox4.Controls.Add(label3);
            groupBox4.Controls.Add(gbHostPuerto);
            groupBox4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            groupBox4.Font = new System.Drawing.Font("Calibri", 11F);
            groupBox4.Location = new System.Drawing.Point(7, 9);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new System.Drawing.Size(551, 191);
            groupBox4.TabIndex = 14;
            groupBox4.TabStop = false;
            groupBox4.Text = "Proxy";
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(7, 23);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(538, 45);
            label1.TabIndex = 134;
            label1.Text = "Opción para la configurar el proxy, activa la opción \"Activar Proxy\" para que puedas escribir el Host y el Puerto";
            // 
            // cbActivarProxy
            // 
            cbActivarProxy.BaseColor = System.Drawing.Color.White;
            cbActivarProxy.CheckedOffColor = System.Drawing.Color.Gray;
            cbActivarProxy.CheckedOnColor = System.Drawing.Color.DodgerBlue;
            cbActivarProxy.FillColor = System.Drawing.Color.White;
            cbActivarProxy.Font = new System.Drawing.Font("Calibri Light", 12F);
            cbActivarProxy.Location = new System.Drawing.Point(7, 79);
            cbActivarProxy.Name = "cbActivarProxy";
            cbActivarProxy.Size = new System.Drawing.Size(118, 24);
            cbActivarProxy.TabIndex = 132;
            cbActivarProxy.Text = "Activar Proxy";
            cbActivarProxy.CheckedChanged += cbActivarProxy_CheckedChanged;
            // 
            // label5
            // 
            label5.Anchor = System.Windows.Forms.AnchorStyles.None;
            label5.AutoSize = true;
            label5.Font = new System.Drawing.Font("Calibri", 11F);
            label5.Location = new System.Drawing.Point(388, 121);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(50, 18);
            label5.TabIndex = 131;
            label5.Text = "Puerto";
            // 
            // label4
            // 
            label4.Anchor = System.Windows.Forms.AnchorStyles.None;
            label4.AutoSize = true;
            label4.Font = new System.Drawing.Font("Calibri", 11F);
            label4.Location = new System.Drawing.Point(100, 121);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(36, 18);
            label4.TabIndex = 130;
            label4.Text = "Host";
            // 
            // label3
            // 
            label3.Anchor = System.Windows.Forms.AnchorStyles.None;
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Calibri", 11F);
            label3.Location = new System.Drawing.Point(37, 99);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(0, 18);
            label3.TabIndex = 129;
            // 
            // gbHostPuerto
            // 
            gbHostPuerto.Controls.Add(txtPuerto);
            gbHostPuerto.Controls.Add(txtHost);
            gbHostPuerto.Controls.Add(label7);
            gbHostPuerto.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            gbHostPuerto.Location = new System.Drawing.Point(6, 104);
            gbHostPuerto.Name = "gbHostPuerto";
            gbHostPuerto.Size = new System.Drawing.Size(539, 77);
            gbHostPuerto.TabIndex = 133;
            gbHostPuerto.TabStop = false;
            // 
            // txtPuerto
            // 
            txtPuerto.Anchor = System.Windows.Forms.AnchorStyles.None;
            txtPuerto.Font = new System.Drawing.Font("Calibri", 10F);
            txtPuerto.Location = new System.Drawing.Point(380, 37);
            txtPuerto.Multiline = true;
            txtPuerto.Name = "txtPuerto";
            txtPuerto.Size = new System.Drawing.Size(79, 30);
            txtPuerto.TabIndex = 4;
            // 
            // txtHost
            // 
            txtHost.Anchor = System.Windows.Forms.AnchorStyles.None;
            txtHost.Font = new System.Drawing.Font("Calibri", 10F);
            txtHost.Location = new System.Drawing.Point(90, 36);
            txtHost.Multiline = true;
            txtHost.Name = "txtHost";
            txtHost.Size = new System.Drawing.Size(224, 30);
            txtHost.TabIndex = 3;
            // 
            // label7
            // 
            label7.Anchor = System.Windows.Forms.AnchorStyles.None;
            label7.AutoSize = true;
            label7.ForeColor = System.Drawing.Color.Red;
            label7.Location = new System.Drawing.Point(83, 19);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(15, 18);
            label7.TabIndex = 1;
            label7.Text = "*";
            // 
            // ProxyForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(585, 528);
            Controls.Add(panel1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Name = "ProxyForm";
            Text = "ProxyForm";
            Load += ProxyForm_Load;
            panel1.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            gbHostPuerto.ResumeLayout(false);
            gbHostPuerto.PerformLayout();
            ResumeLayout(false);
        }

        #endregion


        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox4;
        private Guna.UI.WinForms.GunaCheckBox cbActivarProxy;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox gbHostPuerto;
        private System.Windows.Forms.TextBox txtPuerto;
        private System.Windows.Forms.TextBox txtHost;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.RadioButton rbConNumero;
        private System.Windows.Forms.RadioButton rbSinNumero;
        internal System.Windows.Forms.ListBox listBoxSinNumero;
        internal System.Windows.Forms.ListBox listBoxConNumero;
    }
}
