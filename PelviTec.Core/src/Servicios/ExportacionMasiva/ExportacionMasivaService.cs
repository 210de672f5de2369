/*
 * Copies an invoice's stored XML, PDF and acknowledgement PDF into an export folder built under a
 * root path, naming the copies after the UUID or after a configured renaming rule. exportarAsync
 * checks its input, then builds the target folder and creates it if missing. It then picks one
 * base name and copies each file whose source path is set, one after another, through
 * copiarArchivoAsync. Folder and file work goes through the IDirectoryService and IFileService
 * built in the constructor, except the first check of the root folder.
 */
using PelviTec.Infraestructure.IO;
using PelviTec.Common.Contractos.Infraestructura.IO;
using PelviTec.Common.Contractos.Core.Servicios.ExportacionMasiva;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Model.Parametros;
using PelviTec.Common.Utilerias;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Runtime.Remoting.Lifetime;
using Serilog;

namespace PelviTec.Core.Servicios.ExportacionMasiva
{
    public class ExportacionMasivaService : IExportacionMasivaService
    {
        /// <summary>
        /// Only its NombresUsados list is read, and only when renaming is on.
        /// </summary>
        readonly Configuracion _configuracion;
        private IDirectoryService _directoryService;
        private IFileService _fileService;

        /// <summary>
        /// The concrete DirectoryService and FileService are always built here; only the
        /// configuration is supplied from outside.
        /// </summary>
        public ExportacionMasivaService(Configuracion configuracion)
        {
            this._configuracion = configuracion;
            _directoryService = new DirectoryService();
            _fileService = new FileService();
        }

        /// <summary>
        /// Every failure, including missing parameters or a missing root folder, is logged and
        /// passed on to the caller.
        /// </summary>
        public async Task exportarAsync(string path, ParametrosExportacionMasiva parametrosExportacionMasiva)
        {

            var pathXML = "";
            var pathPDF = "";
            var pathPDFAcuse = "";
            var pathDestinoXML = "";
            var pathDestinoPDF = "";
            var pathDestinoPDFAcuse = "";

            var nombreArchivo = "";

            try
            {
                //Si no validamos primeramente este parámetro y este es nulo,marcaba un NullReferenceException en el catch, pero en el tag Exception de TODO el clase
                if (parametrosExportacionMasiva == null)
                {
                    throw new Exception("Los parametros para la exportación masiva son requeridos");
                }

                if (!Directory.Exists(path))
                {
                    throw new Exception("Directorio para exportar los archivos no existe " + path);
                }

                // CarpetasUsadas is a comma-separated list; if Exportacion or that list is null
                // the array is null. It is stored on the parameters so it travels into
                // generarPath.
                string[] listaCarpetas = parametrosExportacionMasiva.Configuracion.Exportacion?.CarpetasUsadas?.Split(',');

                parametrosExportacionMasiva.Carpetas = listaCarpetas;
				var pathExportacion = GeneraPathExportacionUtil.generarPath(path, parametrosExportacionMasiva);

				// The export folder may already exist from an earlier export, so it is only
				// created when missing.
				if (!_directoryService.Exists(pathExportacion))
                {
                    _directoryService.CreateDirectoryConPermisos(pathExportacion);
                }

                pathXML = parametrosExportacionMasiva.PathXMLStorage;
                pathPDF = parametrosExportacionMasiva.PathPDFStorage;
                pathPDFAcuse = parametrosExportacionMasiva.PathPDFAcuseStorage;

                string nombreXMLConFormato = "";
                string nombrePDFConFormato = "";
                string nombrePDFAcuseConFormato = "";

                // The rename flag is read from the configuration inside the parameters, while the
                // name list below comes from the service's own configuration.
                if (parametrosExportacionMasiva.Configuracion.Exportacion?.IsRenombrarArchivo == true)
                {
                    string[] nombres = _configuracion.Exportacion?.NombresUsados?.Split(',');
                    parametrosExportacionMasiva.Nombres = nombres;

                    // Nombres is set on the parameters just before this call so it is available to
                    // renombramientoArchivo.
                    nombreArchivo = RenombrarXmlUtil.renombramientoArchivo(parametrosExportacionMasiva);

                }
                else{
                    nombreArchivo = parametrosExportacionMasiva.UUID;
                }

                // All three names share one base, e.g. base ABC gives ABC.xml, ABC.pdf and
                // ABC_Acuse.pdf.
                nombreXMLConFormato =  nombreArchivo +  ".xml";
                nombrePDFConFormato = nombreArchivo + ".pdf";
                nombrePDFAcuseConFormato = nombreArchivo + "_Acuse.pdf";

                pathDestinoXML = Path.Combine(pathExportacion, nombreXMLConFormato);
                pathDestinoPDF = Path.Combine(pathExportacion, nombrePDFConFormato);
                pathDestinoPDFAcuse = Path.Combine(pathExportacion, nombrePDFAcuseConFormato);


                // A blank source path skips that file, so an invoice with only an XML still
                // exports.
                if (!string.IsNullOrWhiteSpace(pathXML))
                {
                    await copiarArchivoAsync(pathXML, pathDestinoXML);
                }

                if (!string.IsNullOrWhiteSpace(pathPDF))
                {
                    await copiarArchivoAsync(pathPDF, pathDestinoPDF);
                }

                if (!string.IsNullOrWhiteSpace(pathPDFAcuse))
                {
                    await copiarArchivoAsync(pathPDFAcuse, pathDestinoPDFAcuse);
                }
                
               
            }
            catch (UnauthorizedAccessException ex)
            {
                // throw; rethrows the same exception, with its stack trace kept, after logging.
                Log.Error(ex, ex.Message);
                throw;
            }
            catch (Exception ex)
            {
                Log.Error(ex, ex.Message);
                throw;
            }

        }

        /// <summary>
        /// Replaces any file already at the destination; the delete is awaited before the copy
        /// starts.
        /// </summary>
        private async Task copiarArchivoAsync(string pathFullOrigen, string pathFullDestino)
        {
            if (_fileService.Exists(pathFullDestino))
            {
                await _fileService.DeleteFileAsync(pathFullDestino);
            }

            await _fileService.CopyFileAsync(pathFullOrigen, pathFullDestino);
            Log.Debug("Copiando archivo: " + pathFullDestino + " ");

            // Sets the process-wide remoting lease poll interval to 5 seconds after every copy.
            LifetimeServices.LeaseManagerPollTime = TimeSpan.FromSeconds(5);

        }
    
    }
}
