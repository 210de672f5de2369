/*
 * Exposes API key storage to callers as ApikeyModel objects by passing each operation to a
 * repository and converting through ApikeyProfile. Models become entities before writes and
 * deletes, and entities become models after reads. The only state is the repository, set once in
 * the constructor. Before calling the repository, the methods check at most whether the model or
 * the email is null, and they return the repository's booleans or mapped models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelviTec.Common.BaseDatos;
using PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Credencial;
using PelviTec.Common.Contractos.Servicios.Persistencia;
using PelviTec.Common.Entidades;
using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Core.Mapeadores;
using PelviTec.Infraestructure.Persistencia.Repositorios.Credencial;

namespace PelviTec.Core.Servicios.Persistencia.Credencial;
/// <summary>
/// Servicio para apikey. 
/// </summary>
public class ApikeyService : IApikeyService
{
    #region Cargando repositorio
    /// <summary>
    /// Contiene la implementación de los métodos asincronos del ApikeyRepositorio.
    /// </summary>
    private IApikeyRepositorio _apikeyRepositorio;
    #endregion
    /// <summary>
    /// Inicializa el servicio con la configuración indicada.
    /// </summary>
    public ApikeyService(Configuracion configuracion, IApikeyRepositorio apikeyRepositorio = null)
    {
        // The right side of ?? runs only when no repository is given, so configuration and
        // configuration.BD are read only in that case. An injected repository, for example a test
        // double, skips them entirely.
        _apikeyRepositorio = apikeyRepositorio ?? new ApikeyRepositorio(GenerarCadenaConexion.generar(configuracion), TipoDBParse.TipoDBParseStringToObject(configuracion.BD.TipoDB));
    }

    /// <inheritdoc cref="IApikeyService.addAsync(Model.ApikeyModel)"/>
    public async Task<bool> addAsync(ApikeyModel obj)
    {
        bool isOk = true;
        if (obj == null)
        {
            throw new ArgumentNullException("Los datos son requeridos");
        }
        else
        {
            Apikey api = ApikeyProfile.MapeoModeloAEntidad(obj);
            isOk = await _apikeyRepositorio.addAsync(api);
        }
        return isOk;
    }
    /// <inheritdoc cref="IApikeyService.deleteAllAsync"/>
    public async Task<bool> deleteAllAsync()
    {
        return await _apikeyRepositorio.deleteAllAsync();
    }

    public async Task<ApikeyModel> getFirstAsync()
    {
        IEnumerable<Apikey> apikeys = await _apikeyRepositorio.getAllAsync();
        // Every key is loaded just to pick one. With none stored, FirstOrDefault yields null, and
        // that null goes to the mapper. Which key counts as first depends on the order getAllAsync
        // returns.
        return ApikeyProfile.MapeoEntidadAModelo(apikeys.FirstOrDefault());
    }

    /// <inheritdoc cref="IApikeyService.deleteAsync(Model.ApikeyModel)"/>
    public async Task<bool> deleteAsync(ApikeyModel obj)
    {
        // Unlike addAsync and updateAsync, there is no null check here, so a null model reaches
        // the mapper directly.
        Apikey apikey = ApikeyProfile.MapeoModeloAEntidad(obj);
        return await _apikeyRepositorio.deleteAsync(apikey);
    }

    public async Task<bool> updateApiKeyAsync(string Email,string Apikey)
    {
        if (Email == null)
        {
            // Only Email is tested, and a null Apikey is passed on to the repository unchanged.
            throw new Exception();
        }
        else
        {
           return await _apikeyRepositorio.updateApiKeyAsync(Email, Apikey);
        }
    }
    /// <inheritdoc cref="IApikeyService.getAllAsync"/>
    public async Task<IEnumerable<ApikeyModel>> getAllAsync()
    {
        IEnumerable<Apikey> apikeys = await _apikeyRepositorio.getAllAsync();
        return ApikeyProfile.MapingIEnumerableEntidadAModelo(apikeys);
    }

    /// <summary>
    /// Looks a key up by its email.
    /// </summary>
    public async Task<ApikeyModel> getAsync(string id)
    {
        // The id string is passed through unchanged, and the repository decides what it matches.
        Apikey api = await _apikeyRepositorio.getAsync(id);
        return ApikeyProfile.MapeoEntidadAModelo(api);
    }

    /// <summary>
    /// Updates the key stored for the model's email.
    /// </summary>
    public async Task<bool> updateAsync(ApikeyModel obj)
    {
        if (obj == null)
        {
            throw new Exception();
        }
        return await _apikeyRepositorio.updateAsync(ApikeyProfile.MapeoModeloAEntidad(obj));
    }
}
