/*
 * Builds the main configuration window around an embedded ProxyForm, which is hosted as a child
 * control that fills the window above a bottom bar of buttons. Guardar calls the proxy form's
 * getConfiguracionActual and reports success only if that call returns without throwing; otherwise
 * it shows the error in a warning box. The second button opens the sync interval dialog modally
 * and disposes it when it closes.
 */
using FluentValidation;
using PelviTec.Forms.CSV_V3.Formularios.Configuracion;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PelviTec.Forms.CSV_V3
{
    /// <summary>
    /// Ventana principal: muestra la configuracion del proxy, la guarda y abre la del intervalo de
    /// sincronizacion
    /// </summary>
    public class FormMain : Form
    {
        private readonly ProxyForm _proxyForm;

        public FormMain()
        {
            Text = "AlsaZa V3 - Configuración";
            ClientSize = new Size(585, 520);
            // TopLevel must be false before a Form can be added to Controls, because WinForms
            // throws when a top-level control is added as a child.
            _proxyForm = new ProxyForm(this) { TopLevel = false, Dock = DockStyle.Fill };

            var btnGuardar = new Button { Text = "Guardar", AutoSize = true };
            btnGuardar.Click += (sender, e) => guardar();
            var btnSincronizacion = new Button { Text = "Intervalo de sincronización", AutoSize = true };
            btnSincronizacion.Click += (sender, e) =>
            {
                using (var personalizado = new PersonalizadoForm())
                {
                    personalizado.ShowDialog(this);
                }
            };
            var botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40 };
            botones.Controls.AddRange(new Control[] { btnGuardar, btnSincronizacion });

            // The form is added before the button bar, so the bar is docked first and the filling
            // form takes only the space left above it.
            Controls.Add(_proxyForm);
            Controls.Add(botones);
            _proxyForm.Show();
        }

        private void guardar()
        {
            try
            {
                _proxyForm.getConfiguracionActual();
                MessageBox.Show(this, "Configuración guardada con éxito", Text);
            }
            catch (Exception ex)
            {
                // A FluentValidation failure is shown as one line per error message; any other
                // exception shows only its Message.
                string mensaje = ex is ValidationException validacion ? string.Join(Environment.NewLine, validacion.Errors.Select(x => x.ErrorMessage)) : ex.Message;
                MessageBox.Show(this, mensaje, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
