/*
 * Validates proxy settings: the port must be present and not negative, so zero passes and no upper
 * bound is checked, and the host must be non-empty.
 */
using PelviTec.Common.Model.Configuraciones;
using FluentValidation;

namespace PelviTec.Core.Validaciones
{
    public class ValidacionProxy : AbstractValidator<Proxy>
    {
        public ValidacionProxy()
        {
            RuleFor(m => m.Port).NotNull().WithMessage("El puerto es requerido").GreaterThanOrEqualTo(0).WithMessage(" debe tener números");
            RuleFor(m => m.Host).NotEmpty().WithMessage("El host es requerido");
        }
    }
}
