/*
 * Edits the proxy settings and the month-folder naming choice held in the configuration from
 * Setup.Configuracion. Load copies the stored values into the controls. Their change handlers
 * enable the host/port box and keep the naming choice in _IsMesesOrdenamiento. The public
 * getConfiguracionActual builds a Proxy from the controls through getProxy, writes both settings
 * into the configuration, and persists them with agregar and then guardar.
 */
using PelviTec.Core.Validaciones;
using System;
using System.Windows.Forms;
using PelviTec.Core.Servicios.Configuraciones;
using PelviTec.Forms.CSV_V3.Inicial;
using PelviTec.Common.Contractos.Core.Servicios.Configuraciones;
using PelviTec.Common.Model.Configuraciones;
using FluentValidation;

namespace PelviTec.Forms.CSV_V3.Formularios.Configuracion
{
    public partial class ProxyForm : Form
    {
        private FormMain _form;
        /// <summary>
        /// Holds which naming radio is checked; true means "Con número". It starts false, which
        /// matches rbSinNumero being checked in the designer.
        /// </summary>
        private bool _IsMesesOrdenamiento;

        public ProxyForm(FormMain form, IConfiguracionService configuracionService = null)
        {
            InitializeComponent();
            _form = form;
            _configuracionService = configuracionService ?? new ConfiguracionService();
        }

        private void cbActivarProxy_CheckedChanged(object sender, EventArgs e)
        {
            if (cbActivarProxy.Checked)
            {
                gbHostPuerto.Enabled = true;
            }
            else
            {
                gbHostPuerto.Enabled = false;
            }
        }

        private void ProxyForm_Load(object sender, EventArgs e)
        {
            Proxy proxyConfigurado = _configuracion.Proxy;

            // Only the exact text "false" turns the proxy off. Any other value, including null,
            // checks the box.
            if (proxyConfigurado.IsProxy == "false")
            {
                cbActivarProxy.Checked = false;
            }
            else
            {
                cbActivarProxy.Checked = true;
            }

            if (_configuracion.Exportacion.IsMesesOrdenamiento == true)
            {
                // Setting Checked raises the radio handlers, which update _IsMesesOrdenamiento.
                rbConNumero.Checked = true;
                rbSinNumero.Checked = false;
            }
            else
            {
                rbSinNumero.Checked = true;
                rbConNumero.Checked = false;
            }

            txtHost.Text = proxyConfigurado.Host;
            txtPuerto.Text = proxyConfigurado.Port.ToString();

            // A stored port of 0 is shown as "000", which getProxy parses back to 0.
            if (txtPuerto.Text == "0")
            {
                txtPuerto.Text = "000";
            }

            var validaciones = new ValidacionProxy();
            validaciones.ValidateAsync(proxyConfigurado);
        }

        public Proxy getProxy()
        {
            Proxy proxy = new Proxy();

            if (cbActivarProxy.Checked == true)
            {
                proxy.IsProxy = "true";
            }
            else
            {
                proxy.IsProxy = "false";
            }

            // Int32.Parse throws FormatException on empty or non-numeric text, even when the proxy
            // is off.
            proxy.Port = Int32.Parse(txtPuerto.Text);
            proxy.Host = txtHost.Text;

            var validaciones = new ValidacionProxy();
            // Host and port are validated only when the proxy is on. ValidateAndThrow throws a
            // ValidationException on failure.
            if (cbActivarProxy.Checked == true)
            {
                validaciones.ValidateAndThrow(proxy);
            }

            return proxy;
        }

        IConfiguracionService _configuracionService;

        Common.Model.Configuraciones.Configuracion _configuracion = Inicial.Setup.Configuracion;
        public void getConfiguracionActual()
        {
            try
            {
                // The proxy is built first, so a parse or validation error leaves _configuracion
                // unchanged before anything is saved.
                Proxy proxy = getProxy();

                if (_configuracion != null)
                {
                    _configuracion.Exportacion.IsMesesOrdenamiento = _IsMesesOrdenamiento;

                    _configuracion.Proxy = proxy;

                    _configuracionService.agregar(_configuracion);
                    _configuracionService.guardar();
                }

                Serilog.Log.Information("Configuración guardada con éxito");
            }
            catch (Exception)
            {
                // Exceptions from getProxy or the service reach the caller unchanged.
                throw;
            }
        }

        private void rbConNumero_CheckedChanged(object sender, EventArgs e)
        {
            // Both radios share one group, so one handler sees its button checked and the other
            // sees it unchecked, and both set the same value.
            if (rbConNumero.Checked == true)
            {
                _IsMesesOrdenamiento = true;
            }
            else
            {
                _IsMesesOrdenamiento = false;
            }
        }

        private void rbSinNumero_CheckedChanged(object sender, EventArgs e)
        {
            if (rbSinNumero.Checked == true)
            {
                _IsMesesOrdenamiento = false;
            }
            else
            {
                _IsMesesOrdenamiento = true;
            }
        }
    }
}
