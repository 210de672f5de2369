/*
 * Saves a comprobante's XML and, depending on the task flags, its PDF and acuse PDF into a folder
 * chosen from the configuration, then records the resulting paths through the comprobante service.
 * handlerAsync copies the request metadata into export parameters, derives the file name and the
 * target folder, and creates that folder when it is missing. It then calls the private storage
 * helpers in a fixed order, XML first. Each helper builds a full file path, hands the URI, path
 * and token to an HTTP service, and returns the path. The finally block writes back every path
 * that was obtained, so files saved before a failure are still recorded.
 */
using PelviTec.Common.Contractos.Infraestructura.IO;
using PelviTec.Common.Contractos.Servicios.Persistencia.Base;
using PelviTec.Common.Model;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Common.Model.Parametros;
using PelviTec.Common.Utilerias;
using PelviTec.Core.Servicios.Comunicaciones;
using PelviTec.Core.Servicios.Persistencia.Comprobantes;
using PelviTec.Infraestructure.IO;
using Serilog;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PelviTec.Core.Manejadores.Descargar
{
    /// <summary>
    /// Handles a single comprobante per call; the only state kept between calls is the
    /// configuration and the services built from it.
    /// </summary>
    public class DescargarHandler
    {
        #region Miembros
        private readonly Configuracion _configuracion;
        /// <summary>
        /// Receives the storage paths in the finally block of handlerAsync; each update is keyed by
        /// the request's UUID.
        /// </summary>
        private IComprobanteService _comprobanteService;        
        /// <summary>
        /// Checks for the target folder and creates it before any file is written into it.
        /// </summary>
        private IDirectoryService _directoryService;
        private IFileService _fileService;
        #endregion

        #region Constructores
        /// <summary>
        /// All collaborators are built here from the configuration alone, so callers cannot pass in
        /// other implementations.
        /// </summary>
        public DescargarHandler(Configuracion configuracion)
        {
            _configuracion = configuracion;
            _comprobanteService = new ComprobanteService(_configuracion, null);           
            _directoryService = new DirectoryService();
            _fileService = new FileService();
        }
        #endregion

        #region  Metodos publicos 
        /// <summary>
        /// parametrosDescarga must not be null, and its metadata supplies every renaming and folder
        /// field. empresas is optional and only forwarded through
        /// ParametrosExportacionMasiva.ListaEmpresa.
        /// </summary>
        public async Task handlerAsync(ParametrosDescarga parametrosDescarga, IEnumerable<EmpresaModel> empresas=null)
        {
            // These four are declared outside the try so the finally block can read whatever paths
            // were obtained before an exception.
            var uuidBase = "";
            string pathXML = "";
            string pathPDF = "";
            string pathPDFAcuse = "";
            try 
            { 
                var nombreArchivo = "";
                
                var uriXML = "";
                var uriPDF = "";
                var uriPDFAcuse = "";
                var token = "";
                // One parameter object feeds both the file-name builder and the export folder
                // builder.
                ParametrosExportacionMasiva parametros = new ParametrosExportacionMasiva();
                //VALIDACIONES
                if (parametrosDescarga == null)
                {
                    // This is thrown inside the try, so the catch logs it. The finally block then
                    // finds all paths empty and updates nothing.
                    throw new Exception("Los parametros para hacer las descarga son requeridos");
                }

                parametros.Configuracion = _configuracion;
                parametros.FechaEmision = parametrosDescarga.ComprobanteMetadataModel.FechaEmision;
                parametros.Estatus = parametrosDescarga.ComprobanteMetadataModel.Estatus;
                parametros.Folio = parametrosDescarga.ComprobanteMetadataModel.Folio;
                parametros.Movimiento = parametrosDescarga.ComprobanteMetadataModel.Movimiento;
                parametros.RazonSocialEmisor = parametrosDescarga.ComprobanteMetadataModel.RazonSocialEmisor;
                parametros.RazonSocialReceptor = parametrosDescarga.ComprobanteMetadataModel.RazonSocialReceptor;
                parametros.RFCEmisor = parametrosDescarga.ComprobanteMetadataModel.RFCEmisor;
                parametros.RFCReceptor = parametrosDescarga.ComprobanteMetadataModel.RFCReceptor;
                parametros.Serie = parametrosDescarga.ComprobanteMetadataModel.Serie;
                parametros.TipoComprobante = parametrosDescarga.ComprobanteMetadataModel.TipoComprobante;
                parametros.UUID = parametrosDescarga.ComprobanteMetadataModel.UUID;
                parametros.ListaEmpresa = empresas;

                // When renaming is on, the comma list in NombresUsados is passed to the renaming
                // utility; a value such as "Serie,Folio" becomes the two entries "Serie" and
                // "Folio".
                if (_configuracion.Exportacion.IsRenombrarArchivo)
                {
                    string[] listaNombres = _configuracion.Exportacion?.NombresUsados?.Split(',');                    
                    parametros.Nombres = listaNombres;

                    nombreArchivo = RenombrarXmlUtil.renombramientoArchivo(parametros);
                }
                else
                {
                    // Without renaming, the request's UUID becomes the file name. Either result is
                    // checked for blank text further down.
                    nombreArchivo = parametrosDescarga.UUID;
                }
                
                // uuidBase is set only after naming succeeds; any earlier failure leaves it empty
                // while all paths are also still empty.
                uuidBase = parametrosDescarga.UUID;
                //obtenemos los QA/PRD
                uriXML = parametrosDescarga.UriXML;
                uriPDF = parametrosDescarga.UriPDF;
                uriPDFAcuse = parametrosDescarga.UriPDF_Acuse;
                //obtenemos el token
                token = parametrosDescarga.Token;
                if (string.IsNullOrWhiteSpace(nombreArchivo))
                {
                    throw new Exception("El nombreArchivo de comprobante es requerido");
                }

                // The destination stays an empty string when RutaDatos is null. Outside export
                // mode, a non-blank PathFull takes precedence over RutaDatos. For example, a blank
                // PathFull and a RutaDatos of "datos" give "datos".
                var pathDestino = "";
                if (_configuracion.RutaArchivos.RutaDatos != null)
                {
                    if (_configuracion.Exportacion.IsExportacion)
                    {
                        pathDestino = _configuracion.Exportacion.PathFull;
                    }
                    else
                    {
                        if(string.IsNullOrWhiteSpace(_configuracion.Exportacion.PathFull))
                        {
                            pathDestino = _configuracion.RutaArchivos.RutaDatos;
                        }
                        else
                        {
                            pathDestino = _configuracion.Exportacion.PathFull;
                        }
                    }                    
                }


                //Si la exportacion esta habilitada cambiamos el path
                if (_configuracion.Exportacion.IsExportacion)
                {
                    // In export mode the base folder is PathBase, whatever was chosen above, and
                    // the final folder is built from it by GeneraPathExportacionUtil using the
                    // metadata and the CarpetasUsadas list.
                    pathDestino = _configuracion.Exportacion.PathBase;
                    string[] listaCarpetas = _configuracion.Exportacion?.CarpetasUsadas?.Split(',');

                    // No file has been written yet, so all three storage paths passed here are
                    // still empty strings.
                    parametros.PathXMLStorage = pathXML;
                    parametros.PathPDFStorage = pathPDF;
                    parametros.PathPDFAcuseStorage = pathPDFAcuse;
                    parametros.Carpetas = listaCarpetas;
                    var pathExportacionFull = GeneraPathExportacionUtil.generarPath(pathDestino, parametros);


                    // The folder is created before the first file goes into it.
                    if (!_directoryService.Exists(pathExportacionFull))
                    {
                        _directoryService.CreateDirectoryConPermisos(pathExportacionFull);
                    }

                    // The XML is always stored first; if it fails, no PDF is attempted.
                    pathXML = await storageXMLAsync(uriXML, nombreArchivo, token, pathExportacionFull);

                    // The three flags are tested in order and only the first true one acts. For
                    // example, with IsPDFXML and IsPDFXMLAcuse both true, only the PDF is stored
                    // and the acuse is not.
                    if (_configuracion.Tarea.IsPDFXML)
                    {
                        pathPDF = await storagePDFAsync(uriPDF, nombreArchivo, token, pathExportacionFull);
                    }
                    else if (_configuracion.Tarea.IsPDFAcuse)
                    {
                        // Only a null acuse URI skips the acuse; an empty string still reaches the
                        // HTTP call.
                        if(uriPDFAcuse != null)
                        { 
                            pathPDFAcuse = await storagePDFAcuseAsync(uriPDFAcuse, nombreArchivo, token, pathExportacionFull);                            
                        }
                    }
                    else if(_configuracion.Tarea.IsPDFXMLAcuse)
                    {
                        pathPDF = await storagePDFAsync(uriPDF, nombreArchivo, token, pathExportacionFull);
                        if (uriPDFAcuse != null)
                        {
                            pathPDFAcuse = await storagePDFAcuseAsync(uriPDFAcuse, nombreArchivo, token, pathExportacionFull);                           
                        }
                    }
                }
                else
                {
                    // Without export, the files go directly into pathDestino, using the same flag
                    // order as the export branch.
                    if (!_directoryService.Exists(pathDestino))
                    {
                        _directoryService.CreateDirectoryConPermisos(pathDestino);
                    }

                    pathXML = await storageXMLAsync(uriXML, nombreArchivo, token, pathDestino);

                    if (_configuracion.Tarea.IsPDFXML)
                    {
                        pathPDF = await storagePDFAsync(uriPDF, nombreArchivo, token, pathDestino);
                    }
                    else if (_configuracion.Tarea.IsPDFAcuse)
                    {
                        if (uriPDFAcuse != null)
                        {                            
                            pathPDFAcuse = await storagePDFAcuseAsync(uriPDFAcuse, nombreArchivo, token, pathDestino);
                        }
                    }else if(_configuracion.Tarea.IsPDFXMLAcuse)
                    {
                        pathPDF = await storagePDFAsync(uriPDF, nombreArchivo, token, pathDestino);
                        if (uriPDFAcuse != null)
                        {                            
                            pathPDFAcuse = await storagePDFAcuseAsync(uriPDFAcuse, nombreArchivo, token, pathDestino);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the validation errors above and any download error, is
                // logged and passed on to the caller.
                Log.Error(ex, ex.Message);
                // A bare rethrow keeps the original stack trace for the caller.
                throw;
            }
            finally
            {
                // Each path is recorded only when its download ran and returned a path, also when
                // a later download failed; a file that was not requested leaves its stored path
                // untouched.
                if (!string.IsNullOrWhiteSpace(pathXML))
                {
                    // If this update throws, the later PDF updates in this block do not run.
                    await _comprobanteService.updateXMLStorageAsync(uuidBase, pathXML);
                }

                if (!string.IsNullOrWhiteSpace(pathPDF))
                {
                    await _comprobanteService.updatePDFStorageAsync(uuidBase, pathPDF);
                }

                if (!string.IsNullOrWhiteSpace(pathPDFAcuse))
                {
                    await _comprobanteService.updatePDFAcuseStorageAsync(uuidBase, pathPDFAcuse);
                }
            }
        }

        /// <summary>
        /// Stores the XML under nombreArchivo plus ".xml" in path; for example, "ABC" in folder
        /// "out" gives Path.Combine("out", "ABC.xml"). A new HTTP service is created on each call.
        /// </summary>
        private async Task<string> storageXMLAsync(string uri, string nombreArchivo, string token, string path)
        {
            string nombreXML = nombreArchivo + ".xml";
            string pathXML = System.IO.Path.Combine(path, nombreXML);
            try
            {
                XMLHttpService xmlHttpService = new XMLHttpService(_configuracion);
                await xmlHttpService.enviarAsync(uri, pathXML, token);
                return pathXML;
            }
            catch (Exception)
            {
                // The exception passes through unchanged, so handlerAsync's catch logs it and its
                // finally still runs.
                throw;
            }
        }

        /// <summary>
        /// Same pattern as the XML helper, but it appends ".pdf" and uses the PDF HTTP service.
        /// </summary>
        private async Task<string> storagePDFAsync(string uri, string nombreArchivo, string token, string path)
        {
            string nombrePDF = nombreArchivo + ".pdf";
            string pathPDF = System.IO.Path.Combine(path, nombrePDF);
            try
            {
                PDFHttpService pdfHttpService = new PDFHttpService(_configuracion);
                await pdfHttpService.enviarAsync(uri, pathPDF, token);
                return pathPDF;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private async Task<string> storagePDFAcuseAsync(string uri, string nombreArchivo, string token, string path)
        {
            // The "_Acuse.pdf" suffix keeps the acuse apart from the regular PDF in the same
            // folder: "ABC_Acuse.pdf" beside "ABC.pdf".
            string nombrePDF = nombreArchivo + "_Acuse.pdf";
            string pathPDF = System.IO.Path.Combine(path, nombrePDF);
            try
            {
                // The acuse goes through the same PDF service as the regular PDF; only the URI and
                // the target file name differ.
                PDFHttpService pdfHttpService = new PDFHttpService(_configuracion);
                await pdfHttpService.enviarAsync(uri, pathPDF, token);
                return pathPDF;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
