/*
 * Exposes company records as EmpresaModel objects, passing storage to a repository and converting
 * with EmpresaProfile in both directions. The repository, fixed in the constructor, is the only
 * state the methods use. Adding is guarded: the model's RFC is first looked up through getAsync,
 * and the insert happens only when that lookup maps to null, so an add whose RFC is already found
 * writes nothing. Update and delete pass the mapped entity straight through and return the
 * repository's flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelviTec.Common.BaseDatos;
using PelviTec.Common.Contractos.Infraestructura.Persistencia.Repositorios.Empresa;
using PelviTec.Common.Contractos.Servicios.Persistencia;
using PelviTec.Common.Enumeradores;
using PelviTec.Common.Model;
using PelviTec.Common.Model.Configuraciones;
using PelviTec.Core.Mapeadores;
using PelviTec.Infraestructure.Persistencia.Repositorios.Empresa;
using Entidades = PelviTec.Common.Entidades;

namespace PelviTec.Core.Servicios.Persistencia.Empresa;
/// <summary>
/// Servicio para empresa. 
/// </summary>
public class EmpresaService : IEmpresaService
{
    #region Cargando repositorio
    /// <summary>
    /// Contiene la implementación de los métodos asincronos del EmpresaRepositorio.
    /// </summary>
    private IEmpresaRepositorio _empresaRepositorio;
    #endregion
    #region Variables Locales
    /// <summary>
    /// Listado de empresas.
    /// </summary>
    private IEnumerable<EmpresaModel> _empresas;
    #endregion
    /// <summary>
    /// Inicializa el servicio con la configuración indicada.
    /// </summary>
    public EmpresaService(Configuracion configuracion, IEmpresaRepositorio empresaRepositorio = null)
    {
        // Configuration is read only when no repository is injected, since the right side of ?? is
        // evaluated only in that case.
        _empresaRepositorio = empresaRepositorio ?? new EmpresaRepositorio(GenerarCadenaConexion.generar(configuracion), TipoDBParse.TipoDBParseStringToObject(configuracion.BD.TipoDB));
    }

    /// <inheritdoc cref="IEmpresaService.addAsync(Model.EmpresaModel)"/>
    public async Task<bool> addAsync(EmpresaModel obj)
    {
        // This initial true is what the method returns when the RFC already exists. For example,
        // adding a company whose RFC is found skips the insert and still reports success.
        bool isOk = true;
        if (obj == null)
        {
            throw new ArgumentNullException("Los datos son requeridos");
        }
        else
        {
            // Mapping runs before the existence check, so the entity is built even when it will
            // not be inserted.
            Entidades.Empresa empresa = EmpresaProfile.MapeoModeloAEntidad(obj);
            // The RFC is the lookup key here, passed as the id argument of getAsync.
            if (await getAsync(obj.RFC) == null)
            {
                isOk = await _empresaRepositorio.addAsync(empresa);
            }
        }
        return isOk;
    }

    /// <inheritdoc cref="IEmpresaService.deleteAllAsync"/>
    public async Task<bool> deleteAllAsync()
    {
        return await _empresaRepositorio.deleteAllAsync();
    }

    /// <inheritdoc cref="IEmpresaService.deleteAsync(Model.EmpresaModel)"/>
    public async Task<bool> deleteAsync(EmpresaModel obj)
    {
        Entidades.Empresa empresa = EmpresaProfile.MapeoModeloAEntidad(obj);
        return await _empresaRepositorio.deleteAsync(empresa);
    }
    /// <inheritdoc cref="IEmpresaService.getAllAsync"/>
    public async Task<IEnumerable<EmpresaModel>> getAllAsync()
    {
        IEnumerable<Entidades.Empresa> empresas = await _empresaRepositorio.getAllAsync();
        return EmpresaProfile.MapingIEnumerableEntidadAModelo(empresas);
    }

    public async Task<EmpresaModel> getAsync(string id)
    {
       Entidades.Empresa empresa = await _empresaRepositorio.getAsync(id);
        return EmpresaProfile.MapeoEntidadAModelo(empresa);
    }

    /// <inheritdoc cref="IEmpresaService"/>
    public async Task<EmpresaModel> getFirstAsync()
    {
        IEnumerable<Entidades.Empresa> empresas = await _empresaRepositorio.getAllAsync();
        // With no companies stored, FirstOrDefault gives null, and that null is passed to the
        // mapper. Which company counts as first follows the order getAllAsync returns.
        return EmpresaProfile.MapeoEntidadAModelo(empresas.FirstOrDefault());
    }

    /// <inheritdoc cref="IEmpresaService.updateAsync(Model.EmpresaModel)"/>
    public async Task<bool> updateAsync(EmpresaModel obj)
    {
        if (obj == null)
        {
            // A null model throws a plain Exception here, while addAsync throws
            // ArgumentNullException for the same case.
            throw new Exception();
        }
        else
        {
            Entidades.Empresa empresa = EmpresaProfile.MapeoModeloAEntidad(obj);
            return await _empresaRepositorio.updateAsync(empresa);
        }
    }
}
