/*
 * Lets the user pick a sync repeat interval of 1 to 60 minutes and saves it in the shared
 * configuration's Tarea.RepetirSincronizacion. Load fills the combo and preselects the stored
 * value. Guardar writes the chosen item's text back, calls agregar and then guardar, and closes
 * the form.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PelviTec.Common.Contractos.Core.Servicios.Configuraciones;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Core.Servicios.Configuraciones;
using PelviTec.Forms.CSV_V3.Inicial;

namespace PelviTec.Forms.CSV_V3.Formularios.Configuracion
{
    public partial class PersonalizadoForm : Form
    {
        public PersonalizadoForm(IConfiguracionService configuracionService = null)
        {
            InitializeComponent();
            // With no service passed in, a ConfiguracionService is created here.
            _configuracionService = configuracionService ?? new ConfiguracionService();
        }

        private void PersonalizadoForm_Load(object sender, EventArgs e)
        {
            cmbMinutos.DataSource = Enumerable.Range(1, 60).ToList();

            // A blank stored value leaves the combo's default selection.
            if (!string.IsNullOrWhiteSpace(_configuracion.Tarea.RepetirSincronizacion))
            {
                // int.Parse throws on non-numeric text. IndexOf returns -1 for a number outside
                // 1..60, such as 90, which clears the selection.
                var valor = int.Parse(_configuracion.Tarea.RepetirSincronizacion);
                cmbMinutos.SelectedIndex =
                    cmbMinutos.Items.IndexOf(valor);
            }
        }

        private void cmbMinutos_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // The selected item is turned into text, so 15 is stored as "15".
            var opcion = cmbMinutos.GetItemText(cmbMinutos.SelectedItem);

            _configuracion.Tarea.RepetirSincronizacion = opcion;

            _configuracionService.agregar(_configuracion);
            _configuracionService.guardar();

            Close();
        }

        private void btnCerrar_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
