using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelviTec.Common.BaseDatos;
using PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Credencial;
using PelviTec.Common.Contractos.Servicios.Persistencia;
using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Core.Mapeadores;
using PelviTec.Infraestructure.Persistencia.Repositorios.Credencial;
using Entidades = PelviTec.Common.Entidades;

namespace PelviTec.Core.Servicios.Persistencia.Credencial;

/// <summary>
/// Servicio para credencial. 
/// </summary>
public class CredencialService : ICredencialService
{
    #region Cargando repositorio
    /// <summary>
    /// Contiene la implementación de los métodos asincronos del CredencialRepositorio.
    /// </summary>
    private ICredencialRepositorio _credencialRepositorio;
    #endregion
    #region Variables Locales
    /// <summary>
    /// Listado de credenciales.
    /// </summary>
    private IEnumerable<CredencialModel> _credenciales;
    #endregion
    /// <summary>
    /// Inicializa el servicio con la configuración indicada.
    /// </summary>
    public CredencialService(Configuracion configuracion, ICredencialRepositorio credencialRepositorio = null)
    {
        // When no repository is passed, one is built from the configuration's connection string
        // and database type, so the configuration must hold a database section.
        _credencialRepositorio = credencialRepositorio ?? new CredencialRepositorio(GenerarCadenaConexion.generar(configuracion), TipoDBParse.TipoDBParseStringToObject(configuracion.BD.TipoDB));
    }

    /// <inheritdoc cref="ICredencialService.addAsync(Model.CredencialModel)"/>
    public async Task<bool> addAsync(CredencialModel obj)
    {
        bool isOk = true;
        if (obj == null)
        {
            throw new ArgumentNullException("Los datos son requeridos");
        }
        else
        {
            // Existence is decided by email: a new email is simply added.
            if (await this.getAsync(obj.Email) == null)
            {
                Entidades.Credencial credencial = CredencialProfile.MapeoModeloAEntidad(obj);
                isOk = await _credencialRepositorio.addAsync(credencial);
            }
            else
            {
                // When the email already exists, only the credential of that email is deleted
                // and replaced; the others stay.
                await deleteAsync(obj);
                Entidades.Credencial credencial = CredencialProfile.MapeoModeloAEntidad(obj);
                // The delete result is ignored, so this add runs even if the delete reported
                // failure, and a failed add leaves that email without a credential.
                isOk = await _credencialRepositorio.addAsync(credencial);
            }
        }
        // True is returned only as the repository's result; a null argument throws before this.
        return isOk;
    }
    /// <inheritdoc cref="ICredencialService.deleteAllAsync"/>
    public async Task<bool> deleteAllAsync()
    {
        return await _credencialRepositorio.deleteAllAsync();
    }

    /// <inheritdoc cref="ICredencialService.deleteAsync(Model.CredencialModel)"/>
    public async Task<bool> deleteAsync(CredencialModel obj)
    {
        Entidades.Credencial credencial = CredencialProfile.MapeoModeloAEntidad(obj);
        return await _credencialRepositorio.deleteAsync(credencial);
    }

    /// <inheritdoc cref="ICredencialService.getAllAsync"/>
    public async Task<IEnumerable<CredencialModel>> getAllAsync()
    {
        IEnumerable<Entidades.Credencial> credenciales = await _credencialRepositorio.getAllAsync();
        return CredencialProfile.MapingIEnumerableEntidadAModelo(credenciales);
    }

    /// <inheritdoc cref="ICredencialService.getAsync(string)"/>
    public async Task<CredencialModel> getAsync(string id)
    {
        Entidades.Credencial credencial = await _credencialRepositorio.getAsync(id);
        return CredencialProfile.MapeoEntidadAModelo(credencial);
    }

    /// <inheritdoc cref="ICredencialService.getFirstAsync"/>
    public async Task<CredencialModel> getFirstAsync()
    {
        IEnumerable<Entidades.Credencial> credenciales = await _credencialRepositorio.getAllAsync();
        // With no credentials stored, FirstOrDefault gives null, and that null is handed to the
        // mapper.
        return CredencialProfile.MapeoEntidadAModelo(credenciales.FirstOrDefault());
    }

    public async Task<bool> updateTokenAsync(string Email, string Token)
    {
        // Only the email is checked; a null token is passed on to the repository unchanged.
        if (Email == null)
        {
            throw new Exception();
        }
        else
        {
            return await _credencialRepositorio.updateTokenAsync(Email, Token);
        }
    }

    /// <inheritdoc cref="ICredencialService.updateAsync(Model.CredencialModel)"/>
    public async Task<bool> updateAsync(CredencialModel obj)
    {
        if (obj == null)
        {
            // A null credential throws a bare Exception, unlike addAsync, which throws
            // ArgumentNullException.
            throw new Exception();
        }
        else
        {
            Entidades.Credencial credencial = CredencialProfile.MapeoModeloAEntidad(obj);
            return await _credencialRepositorio.updateAsync(credencial);
        }
    }
}
