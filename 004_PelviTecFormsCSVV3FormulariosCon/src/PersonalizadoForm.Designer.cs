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
            gunaButton1 = new Guna.UI.WinForms.GunaButton();
            gunaComboBox1 = new Guna.UI.WinForms.GunaComboBox();
            panel2 = new System.Windows.Forms.Panel();
            gunaElipse1 = new Guna.UI.WinForms.GunaElipse(components);
            gunaButton2 = new Guna.UI.WinForms.GunaButton();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.Color.White;
            panel1.Controls.Add(label2);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(gunaComboBox1);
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
            // gunaButton1
            // 
            gunaButton1.AnimationHoverSpeed = 0.07F;
            gunaButton1.AnimationSpeed = 0.03F;
            gunaButton1.Anchor = System.Windows.Forms.AnchorStyles.None;
            gunaButton1.BackColor = System.Drawing.Color.Transparent;
            gunaButton1.BaseColor = System.Drawing.Color.White;
            gunaButton1.BorderColor = System.Drawing.Color.DodgerBlue;
            gunaButton1.BorderSize = 1;
            gunaButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            gunaButton1.FocusedColor = System.Drawing.Color.Empty;
            gunaButton1.Font = new System.Drawing.Font("Segoe UI", 9F);
            gunaButton1.ForeColor = System.Drawing.Color.DodgerBlue;
            gunaButton1.Image = null;
            gunaButton1.ImageSize = new System.Drawing.Size(20, 20);
            gunaButton1.Location = new System.Drawing.Point(107, 9);
            gunaButton1.Name = "gunaButton1";
            gunaButton1.OnHoverBaseColor = System.Drawing.Color.DodgerBlue;
            gunaButton1.OnHoverBorderColor = System.Drawing.Color.DodgerBlue;
            gunaButton1.OnHoverForeColor = System.Drawing.Color.White;
            gunaButton1.OnHoverImage = null;
            gunaButton1.OnPressedColor = System.Drawing.Color.Black;
            gunaButton1.Radius = 3;
            gunaButton1.Size = new System.Drawing.Size(70, 27);
            gunaButton1.TabIndex = 125;
            gunaButton1.Text = "Guardar";
            gunaButton1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            gunaButton1.Click += gunaButton1_Click;
            // 
            // gunaComboBox1
            // 
            gunaComboBox1.BackColor = System.Drawing.Color.Transparent;
            gunaComboBox1.BaseColor = System.Drawing.Color.White;
            gunaComboBox1.BorderColor = System.Drawing.Color.Silver;
            gunaComboBox1.BorderSize = 1;
            gunaComboBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            gunaComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            gunaComboBox1.FocusedColor = System.Drawing.Color.Empty;
            gunaComboBox1.Font = new System.Drawing.Font("Segoe UI", 10F);
            gunaComboBox1.ForeColor = System.Drawing.Color.Black;
            gunaComboBox1.FormattingEnabled = true;
            gunaComboBox1.ItemHeight = 15;
            gunaComboBox1.Location = new System.Drawing.Point(53, 66);
            gunaComboBox1.Name = "gunaComboBox1";
            gunaComboBox1.OnHoverItemBaseColor = System.Drawing.Color.DodgerBlue;
            gunaComboBox1.OnHoverItemForeColor = System.Drawing.Color.White;
            gunaComboBox1.Radius = 3;
            gunaComboBox1.Size = new System.Drawing.Size(47, 21);
            gunaComboBox1.TabIndex = 0;
            gunaComboBox1.SelectedIndexChanged += gunaComboBox1_SelectedIndexChanged;
            // 
            // panel2
            // 
            panel2.BackColor = System.Drawing.SystemColors.Control;
            panel2.Controls.Add(gunaButton2);
            panel2.Controls.Add(gunaButton1);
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
            // gunaButton2
            // 
            gunaButton2.AnimationHoverSpeed = 0.07F;
            gunaButton2.AnimationSpeed = 0.03F;
            gunaButton2.Anchor = System.Windows.Forms.AnchorStyles.None;
            gunaButton2.BackColor = System.Drawing.Color.Transparent;
            gunaButton2.BaseColor = System.Drawing.Color.White;
            gunaButton2.BorderColor = System.Drawing.Color.Tomato;
            gunaButton2.BorderSize = 1;
            gunaButton2.DialogResult = System.Windows.Forms.DialogResult.None;
            gunaButton2.FocusedColor = System.Drawing.Color.Empty;
            gunaButton2.Font = new System.Drawing.Font("Segoe UI", 9F);
            gunaButton2.ForeColor = System.Drawing.Color.Tomato;
            gunaButton2.Image = null;
            gunaButton2.ImageSize = new System.Drawing.Size(20, 20);
            gunaButton2.Location = new System.Drawing.Point(9, 9);
            gunaButton2.Name = "gunaButton2";
            gunaButton2.OnHoverBaseColor = System.Drawing.Color.Tomato;
            gunaButton2.OnHoverBorderColor = System.Drawing.Color.Tomato;
            gunaButton2.OnHoverForeColor = System.Drawing.Color.White;
            gunaButton2.OnHoverImage = null;
            gunaButton2.OnPressedColor = System.Drawing.Color.Black;
            gunaButton2.Radius = 3;
            gunaButton2.Size = new System.Drawing.Size(70, 27);
            gunaButton2.TabIndex = 126;
            gunaButton2.Text = "Cerrar";
            gunaButton2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            gunaButton2.Click += gunaButton2_Click;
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
        private Guna.UI.WinForms.GunaComboBox gunaComboBox1;
        private System.Windows.Forms.Label label1;
        private Guna.UI.WinForms.GunaButton gunaButton1;
        private Guna.UI.WinForms.GunaElipse gunaElipse1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel2;
        private Guna.UI.WinForms.GunaButton gunaButton2;
        private Common.Model.Configuraciones.Configuracion _configuracion = Inicial.Setup.Configuracion;
        private Common.Contractos.Core.Servicios.Configuraciones.IConfiguracionService _configuracionService;
    }
}
