/*
 * Tests the configuration dialogs of the WinForms program against a real configuration file.
 * cargar points XDG_DATA_HOME at a new temporary folder before Setup loads the configuration, so
 * each test gets its own files. The tests change Setup.Configuration in memory, show a form, drive
 * its named controls, and then read the file back through leerArchivo. Show followed by DoEvents
 * lets the form load and handle pending messages before its controls are read.
 */
using FluentValidation;
using Guna.UI.WinForms;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Core.Servicios.Configuraciones;
using PelviTec.Forms.CSV_V3;
using PelviTec.Forms.CSV_V3.Formularios.Configuracion;
using PelviTec.Forms.CSV_V3.Inicial;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PelviTec.Tests
{
    /// <summary>
    /// Los dialogos de configuracion, con la configuracion cargada por Setup del programa
    /// </summary>
    public class FormsTests
    {
        private static Configuracion cargar()
        {
            // The variable must be set before iniciarConfiguration, or Setup would use the folders
            // of an earlier test.
            Entorno.NuevasCarpetasPrograma();
            Setup.iniciarConfiguration();
            return Setup.Configuracion;
        }

        private static Configuracion leerArchivo()
        {
            var servicio = new ConfiguracionService();
            // agregar returns the configuration file path, which getConfiguracion then reads.
            return servicio.getConfiguracion(servicio.agregar());
        }

        private static T control<T>(Control formulario, string nombre) where T : Control
        {
            // Find searches child controls too. Single fails if the name matches no control or
            // more than one.
            return (T)formulario.Controls.Find(nombre, true).Single();
        }

        [Fact]
        public void LaVentanaPrincipalMuestraElProxyYLoGuarda()
        {
            var configuracion = cargar();
            configuracion.Proxy = new Proxy { IsProxy = "true", Host = "proxy.local", Port = 3128 };
            // These changes are made before FormMain is built, so the form shows them. Port 3128
            // appears as the text "3128", and IsMesesOrdenamiento true checks rbConNumero.
            configuracion.Exportacion.IsMesesOrdenamiento = true;
            using (var principal = new FormMain())
            {
                principal.Show();
                Application.DoEvents();
                var proxyForm = principal.Controls.OfType<ProxyForm>().Single();
                Assert.Equal(new object[] { true, "proxy.local", "3128", true },
                             new object[] { control<GunaCheckBox>(proxyForm, "cbActivarProxy").Checked, control<TextBox>(proxyForm, "txtHost").Text, control<TextBox>(proxyForm, "txtPuerto").Text, control<RadioButton>(proxyForm, "rbConNumero").Checked });

                control<TextBox>(proxyForm, "txtHost").Text = "otro.proxy";
                control<TextBox>(proxyForm, "txtPuerto").Text = "8080";
                control<RadioButton>(proxyForm, "rbSinNumero").Checked = true;
                // getConfiguracionActual writes the file. The file is read only after the form is
                // disposed.
                proxyForm.getConfiguracionActual();
            }

            var leida = leerArchivo();
            // Port comes back as the int 8080, and choosing rbSinNumero saved IsMesesOrdenamiento
            // as false.
            Assert.Equal(new object[] { "true", "otro.proxy", 8080, false }, new object[] { leida.Proxy.IsProxy, leida.Proxy.Host, leida.Proxy.Port, leida.Exportacion.IsMesesOrdenamiento });
        }

        [Fact]
        public void UnProxyActivoSinHostSeRechazaSinEscribir()
        {
            cargar();
            string archivo = new ConfiguracionService().agregar();
            string antes = File.ReadAllText(archivo);
            // The proxy form is built on its own here, without the main window.
            using (var proxyForm = new ProxyForm(null))
            {
                proxyForm.Show();
                Application.DoEvents();
                control<GunaCheckBox>(proxyForm, "cbActivarProxy").Checked = true;
                control<TextBox>(proxyForm, "txtPuerto").Text = "8080";

                var error = Assert.Throws<ValidationException>(() => proxyForm.getConfiguracionActual());
                // An active proxy with no host fails validation with exactly one error.
                Assert.Equal("El host es requerido", Assert.Single(error.Errors).ErrorMessage);
            }
            // Comparing the file text before and after proves that the failed validation wrote
            // nothing.
            Assert.Equal(antes, File.ReadAllText(archivo));
        }

        [Fact]
        public void ElIntervaloDeSincronizacionSeMuestraYSeGuarda()
        {
            cargar().Tarea.RepetirSincronizacion = "15";
            using (var personalizado = new PersonalizadoForm())
            {
                personalizado.Show();
                Application.DoEvents();
                // The icon checked is 16 pixels wide.
                Assert.Equal(16, personalizado.Icon.Width);
                var combo = control<GunaComboBox>(personalizado, "cmbMinutos");
                // The combo lists 60 items and selects the in-memory value 15 as an int.
                Assert.Equal(new object[] { 60, 15 }, new object[] { combo.Items.Count, combo.SelectedItem });

                combo.SelectedItem = 45;
                control<GunaButton>(personalizado, "btnGuardar").PerformClick();
            }
            // Saving stores the selected 45 as the string "45".
            Assert.Equal("45", leerArchivo().Tarea.RepetirSincronizacion);
        }
    }
}
