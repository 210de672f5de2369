namespace PelviTec.Forms.CSV_V3.Formularios.Configuracion
{
    partial class PersonalizadoForm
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
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonalizadoForm));
            panel1 = new System.Windows.Forms.Panel();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            btnGuardar = new Guna.UI.WinForms.GunaButton();
            cmbMinutos = new Guna.UI.WinForms.GunaComboBox();
            panel2 = new System.Windows.Forms.Panel();
            gunaElipse1 = new Guna.UI.WinForms.GunaElipse(components);
            btnCerrar = new Guna.UI.WinForms.GunaButton();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.Color.White;
            panel1.Controls.Add(label2);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(cmbMinutos);
            panel1.Controls.Add(panel2);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(189, 154);
            panel1.TabIndex = 0;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Calibri", 9F);
            label2.Location = new System.Drawing.Point(101, 70);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(52, 14);
            label2.TabIndex = 127;
            label2.Text = "Minutos";
            // 
            // label1
            // 
            label1.Font = new System.Drawing.Font("Calibri", 9F);
            label1.Location = new System.Drawing.Point(4, 11);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(182, 52);
            label1.TabIndex = 126;
            label1.Text = "Selecciona cada cuantos minutos quieres que se repite la sincorinzación";
            label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnGuardar
            // 
            btnGuardar.AnimationHoverSpeed = 0.07F;
            btnGuardar.AnimationSpeed = 0.03F;
            btnGuardar.Anchor = System.Windows.Forms.AnchorStyles.None;
            btnGuardar.BackColor = System.Drawing.Color.Transparent;
            btnGuardar.BaseColor = System.Drawing.Color.White;
            btnGuardar.BorderColor = System.Drawing.Color.DodgerBlue;
            btnGuardar.BorderSize = 1;
            btnGuardar.DialogResult = System.Windows.Forms.DialogResult.None;
            btnGuardar.FocusedColor = System.Drawing.Color.Empty;
            btnGuardar.Font = new System.Drawing.Font("Segoe UI", 9F);
            btnGuardar.ForeColor = System.Drawing.Color.DodgerBlue;
            btnGuardar.Image = null;
            btnGuardar.ImageSize = new System.Drawing.Size(20, 20);
            btnGuardar.Location = new System.Drawing.Point(107, 9);
            btnGuardar.Name = "btnGuardar";
            btnGuardar.OnHoverBaseColor = System.Drawing.Color.DodgerBlue;
            btnGuardar.OnHoverBorderColor = System.Drawing.Color.DodgerBlue;
            btnGuardar.OnHoverForeColor = System.Drawing.Color.White;
            btnGuardar.OnHoverImage = null;
            btnGuardar.OnPressedColor = System.Drawing.Color.Black;
            btnGuardar.Radius = 3;
            btnGuardar.Size = new System.Drawing.Size(70, 27);
            btnGuardar.TabIndex = 125;
            btnGuardar.Text = "Guardar";
            btnGuardar.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            btnGuardar.Click += btnGuardar_Click;
            // 
            // cmbMinutos
            // 
            cmbMinutos.BackColor = System.Drawing.Color.Transparent;
            cmbMinutos.BaseColor = System.Drawing.Color.White;
            cmbMinutos.BorderColor = System.Drawing.Color.Silver;
            cmbMinutos.BorderSize = 1;
            cmbMinutos.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            cmbMinutos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbMinutos.FocusedColor = System.Drawing.Color.Empty;
            cmbMinutos.Font = new System.Drawing.Font("Segoe UI", 10F);
            cmbMinutos.ForeColor = System.Drawing.Color.Black;
            cmbMinutos.FormattingEnabled = true;
            cmbMinutos.ItemHeight = 15;
            cmbMinutos.Location = new System.Drawing.Point(53, 66);
            cmbMinutos.Name = "cmbMinutos";
            cmbMinutos.OnHoverItemBaseColor = System.Drawing.Color.DodgerBlue;
            cmbMinutos.OnHoverItemForeColor = System.Drawing.Color.White;
            cmbMinutos.Radius = 3;
            cmbMinutos.Size = new System.Drawing.Size(47, 21);
            cmbMinutos.TabIndex = 0;
            cmbMinutos.SelectedIndexChanged += cmbMinutos_SelectedIndexChanged;
            // 
            // panel2
            // 
            panel2.BackColor = System.Drawing.SystemColors.Control;
            panel2.Controls.Add(btnCerrar);
            panel2.Controls.Add(btnGuardar);
            panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel2.Location = new System.Drawing.Point(0, 106);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(189, 48);
            panel2.TabIndex = 128;
            // 
            // gunaElipse1
            // 
            gunaElipse1.TargetControl = this;
            // 
            // btnCerrar
            // 
            btnCerrar.AnimationHoverSpeed = 0.07F;
            btnCerrar.AnimationSpeed = 0.03F;
            btnCerrar.Anchor = System.Windows.Forms.AnchorStyles.None;
            btnCerrar.BackColor = System.Drawing.Color.Transparent;
            btnCerrar.BaseColor = System.Drawing.Color.White;
            btnCerrar.BorderColor = System.Drawing.Color.Tomato;
            btnCerrar.BorderSize = 1;
            btnCerrar.DialogResult = System.Windows.Forms.DialogResult.None;
            btnCerrar.FocusedColor = System.Drawing.Color.Empty;
            btnCerrar.Font = new System.Drawing.Font("Segoe UI", 9F);
            btnCerrar.ForeColor = System.Drawing.Color.Tomato;
            btnCerrar.Image = null;
            btnCerrar.ImageSize = new System.Drawing.Size(20, 20);
            btnCerrar.Location = new System.Drawing.Point(9, 9);
            btnCerrar.Name = "btnCerrar";
            btnCerrar.OnHoverBaseColor = System.Drawing.Color.Tomato;
            btnCerrar.OnHoverBorderColor = System.Drawing.Color.Tomato;
            btnCerrar.OnHoverForeColor = System.Drawing.Color.White;
            btnCerrar.OnHoverImage = null;
            btnCerrar.OnPressedColor = System.Drawing.Color.Black;
            btnCerrar.Radius = 3;
            btnCerrar.Size = new System.Drawing.Size(70, 27);
            btnCerrar.TabIndex = 126;
            btnCerrar.Text = "Cerrar";
            btnCerrar.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            btnCerrar.Click += btnCerrar_Click;
            // 
            // PersonalizadoForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(189, 154);
            Controls.Add(panel1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "PersonalizadoForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "PersonalizadoForm";
            Load += PersonalizadoForm_Load;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private Guna.UI.WinForms.GunaComboBox cmbMinutos;
        private System.Windows.Forms.Label label1;
        private Guna.UI.WinForms.GunaButton btnGuardar;
        private Guna.UI.WinForms.GunaElipse gunaElipse1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel2;
        private Guna.UI.WinForms.GunaButton btnCerrar;
        private Common.Model.Configuraciones.Configuracion _configuracion = Inicial.Setup.Configuracion;
        private Common.Contractos.Core.Servicios.Configuraciones.IConfiguracionService _configuracionService;
    }
}
